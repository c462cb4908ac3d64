/*
 * Deals a float amount of damage to the player's Health when the player enters this trigger.
 */
using UnityEngine;

public class PlayerTakeDamage : MonoBehaviour
{
    [SerializeField] private float damage;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            collision.GetComponent<Health>().TakeDamage(damage);
        }
    }
}
