/*
 * A platform that waits deactivateCooldown seconds after the player touches it. It then plays a
 * sound, spawns an effect and shrinks to zero scale, and it returns after activateCooldown more
 * seconds.
 */
using UnityEngine;

public class PlatformDisapear : MonoBehaviour
{
    private BoxCollider2D boxCollider2D;
    [SerializeField] private float deactivateCooldown;
    [SerializeField] GameObject deactivateEffect;
    [SerializeField] private float activateCooldown;
    [SerializeField] AudioSource dispearSound;
 
     private void Start()
    {

        boxCollider2D = GetComponent<BoxCollider2D>();

    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // The delay is counted from this contact, and each player contact schedules its own
            // call.
            Invoke("DisappearPlatform", deactivateCooldown);                     
        }
    }

    private void DisappearPlatform()
    {
        dispearSound.Play();
        Instantiate(deactivateEffect, transform.position, Quaternion.identity);
        // Zero scale hides the platform and shrinks its collider along with it.
        transform.localScale = new Vector3(0,0,0);
        Invoke("AppearPlatform", activateCooldown);
        
    }

    private void AppearPlatform()
    {
        // This sets a fixed scale of (5, 2, 1) rather than restoring any stored earlier value.
        transform.localScale = new Vector3(5, 2, 1);
    }

}
