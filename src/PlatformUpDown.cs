/*
 * Moves the platform transform through the points list in order at UpSpeed units per second, and
 * goes back to the first point after the last one.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlatformUpDown : MonoBehaviour
{
    public Transform platform;
    int goalPoint = 0;
    public float UpSpeed = 2.0f;
    public List<Transform> points;
    void Update()
    {

            MoveToNextPoint();
        
    }

    void MoveToNextPoint()
    {
        
        platform.position = Vector2.MoveTowards(platform.position, points[goalPoint].position, Time.deltaTime * UpSpeed);
        // A point counts as reached within 0.1 units. With three points the goal runs 0, 1, 2, 0,
        // and points must not be empty.
        if(Vector2.Distance(platform.position, points[goalPoint].position) < 0.1f)
        {
            if(goalPoint == points.Count - 1)
            {
                goalPoint = 0;
            }
            else
            {
                goalPoint++;
            }
        }
    }
    
}
