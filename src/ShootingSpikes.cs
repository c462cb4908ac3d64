using UnityEngine;

/// <summary>
/// Fires a Spike at ShootingPoint every startTime seconds, using its rotation as direction.
/// </summary>
public class ShootingSpikes : MonoBehaviour
{
    [SerializeField] Transform ShootingPoint;
    [SerializeField] GameObject Spike;
    private float timeBetween;
    [SerializeField] float startTime;
    // Start is called before the first frame update
    void Start()
    {
        timeBetween = startTime;
    }

    // Update is called once per frame
    void Update()
    {
        // Spawning happens on the frame after the counter drops to zero, so the interval is
        // slightly longer than startTime.
        if (timeBetween <= 0)
        {
            Instantiate(Spike, ShootingPoint.position, ShootingPoint.rotation);
            timeBetween = startTime;
        }
        else
        {
            timeBetween -= Time.deltaTime;
        }
    }
}
