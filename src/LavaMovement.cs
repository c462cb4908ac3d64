/*
 * Moves the lava between the points in order and loops back to the first after the last.
 * MoveToNextPoint can also raise the speed for good.
 */
using System.Collections.Generic;
using UnityEngine;

public class LavaMovement : MonoBehaviour
{
    [SerializeField] private float UpSpeed;
    public Transform lava;
    int goalPoint;
    public List<Transform> points;

    float speedup;
    void Update()
    {
        MoveToNextPoint(speedup);
    }

    /// <summary>
    /// The speedup adds to UpSpeed permanently. With UpSpeed 1, one call with 0.5 makes it 1.5 from
    /// then on. points must hold at least one entry.
    /// </summary>
    public void MoveToNextPoint(float speedup)
    {
        UpSpeed += speedup;
        lava.position = Vector2.MoveTowards(lava.position, points[goalPoint].position, Time.deltaTime * UpSpeed);
        // The next point is chosen once the lava is within 0.1 units. With three points the index
        // goes 0, 1, 2 and back to 0.
        if (Vector2.Distance(lava.position, points[goalPoint].position) < 0.1f)
        {
            if (goalPoint == points.Count - 1)
            {
                goalPoint = 0;
            }

            else
            {
                goalPoint +=1;
            }
        }
    }


}
