/*
 * A spike that hangs still until a downward raycast finds the player, then starts falling by
 * setting its Rigidbody2D gravity scale and plays a sound. Once isFalling is set, the ray is no
 * longer cast.
 */
using UnityEngine;

public class FallingSpike : MonoBehaviour
{
    private Rigidbody2D rb;
    private BoxCollider2D boxCollider2D;
    [SerializeField] AudioSource fallingSpikeSound;
    [SerializeField] private float distance;
    [SerializeField] private float speed;
    private bool isFalling = false;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        boxCollider2D = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // With this global setting off, the ray ignores the spike's own collider even though it
        // starts inside it.
        Physics2D.queriesStartInColliders = false;

        if (isFalling == false)
        {
            RaycastHit2D seekPlayer = Physics2D.Raycast(transform.position, Vector2.down, distance);
            Debug.DrawRay(transform.position, Vector2.down * distance, Color.red);
            // Only the first collider along the ray counts, so any object between the spike and
            // the player stops the drop.
            if (seekPlayer.transform != null && seekPlayer.transform.tag == "Player")
            {
                rb.gravityScale = speed;
                isFalling = true;
                fallingSpikeSound.Play();
            }
        }
        
    }
}
