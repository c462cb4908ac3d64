/*
 * Deals the serialized damage once each time a collider tagged Player enters this trigger.
 */
using UnityEngine;

public class LavaDamage : MonoBehaviour
{
    [SerializeField] float damage;


    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            // The Player object must carry a Health component.
            collision.gameObject.GetComponent<Health>().TakeDamage(damage);
        }
            
    } 
}
