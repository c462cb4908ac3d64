/*
 * Deals an int amount of damage to the boss's BossHealthBar when the boss enters this trigger.
 */
using UnityEngine;

public class EnemyTakeDamage : MonoBehaviour
{
    [SerializeField] private int damage;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Boss")
        {
            collision.GetComponent<BossHealthBar>().TakeDamage(damage);
        }
    }
}
