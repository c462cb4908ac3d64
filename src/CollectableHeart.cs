/*
 * Pickup that plays a sound and adds heartValue to the player's Health when the player touches it.
 */
using UnityEngine;

public class CollectableHeart : MonoBehaviour
{
    [SerializeField] private float heartValue;
    [SerializeField] private AudioSource heartSound;
    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.tag == "Player")
        {
            heartSound.Play();
            // The player object must have a Health component. AddHealth limits the result to the
            // starting health.
            collision.GetComponent<Health>().AddHealth(heartValue);
            // The object is scaled to zero rather than deactivated or destroyed.
            transform.localScale = new Vector3(0, 0, 0);
        }
    }
}
