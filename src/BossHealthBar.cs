/*
 * Holds the boss's health and destroys the boss when it runs out.
 */
using UnityEngine;

public class BossHealthBar : MonoBehaviour
{
    public int maxHealth;
    public int currentHealth;
    [SerializeField] private GameObject destroyEffect;

    void Start()
    {
        currentHealth = maxHealth;
    }

    /// <summary>
    /// Health is not clamped. With maxHealth 10, hits of 6 and then 6 leave 4 and then -2, and the
    /// second hit ends the boss. Any hit that lands at zero or below counts as death.
    /// </summary>
    public void TakeDamage(int damageAmount)
    {
        currentHealth -= damageAmount;
        if (currentHealth <= 0)
        {
            BossDead();
        }
    }

    private void BossDead()
    {
        // The effect is spawned at the boss's position before the boss's own object is destroyed.
        Instantiate(destroyEffect, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
