/*
 * Turret that looks straight down every frame and fires a Spike prefab when the player is below
 * it. Firing is limited by a countdown that starts at startTime.
 */
using UnityEngine;

public class BossSpike : MonoBehaviour
{
    [SerializeField] private Transform ShootingPoint;
    [SerializeField] private GameObject Spike;
    [SerializeField] private float startTime;
    [SerializeField] private float distance;

    private bool isFalling;
    private float timeBetween;
    private BoxCollider2D boxCollider2D;
    private Rigidbody2D rb;


    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        boxCollider2D = GetComponent<BoxCollider2D>();
        timeBetween = startTime;
    }

    void Update()
    {
        BossShootingSpikes();
    }

    public void BossShootingSpikes()
    {

        // This is a global Physics2D setting. With it false, a ray that starts inside a collider,
        // such as this object's own, does not report that collider, and every other 2D query in
        // the scene is affected too.
        Physics2D.queriesStartInColliders = false;

        if (!isFalling)
        {
            // The ray reports only the first collider within distance, so anything between the
            // turret and the player hides the player.
            RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.down, distance);
            Debug.DrawRay(transform.position, Vector2.down * distance, Color.red);
            if (hit.transform != null)
            {
                if (hit.transform.tag == "Player")
                {
                    // The countdown runs only while the player is under the turret. With startTime
                    // 1, the first spike comes about one second after the player arrives, and then
                    // one about every second after that.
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
                // isFalling is only ever set to false, so the check above always passes.
                isFalling = false;
            }

        }
    }
}
