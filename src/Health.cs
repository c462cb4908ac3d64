/*
 * Tracks player health between zero and startingHealth. Damage plays the hurt feedback, and the
 * first drop to zero plays the death sequence once.
 */
using UnityEngine;

public class Health : MonoBehaviour
{

    [SerializeField] private float startingHealth;
    [SerializeField] private AudioSource deathSound;
    [SerializeField] private AudioSource hurtSound;

    public float currentHealth { get; private set; }
    private Animator anim;
    private bool dead;

    private void Awake()
    {
        currentHealth = startingHealth;
        anim = GetComponent<Animator>();
    }
    public void TakeDamage(float _damage)
    {
        // Clamping keeps health in range. With startingHealth 10 and 3 left, a hit of 5 gives 0
        // rather than -2.
        currentHealth = Mathf.Clamp(currentHealth - _damage, 0, startingHealth);
        if (currentHealth > 0)
        {
            anim.SetTrigger("hurt");
            hurtSound.Play();
        }
        else
        {
            // dead stops later hits at zero from playing the death animation, sound and
            // PlayerMovement.Dead call again.
            if (!dead)
            {
                anim.SetTrigger("die");
                // Needs a PlayerMovement on the same object. It is disabled before Dead is called
                // on it.
                GetComponent<PlayerMovement>().enabled = false;
                dead = true;
                GetComponent<PlayerMovement>().Dead();
                deathSound.Play();
            }
        }
    }
    public void AddHealth(float _value)
    {
        // Healing is capped the same way. At 9 out of 10, adding 3 gives 10.
        currentHealth = Mathf.Clamp(currentHealth + _value, 0, startingHealth);
    }
}
