/*
 * One-shot trigger that starts the boss intro. When the player enters, it raises the boss's
 * gravity by gravityValue, shows the boss health UI, and deactivates itself.
 */
using UnityEngine;

public class IntroBox : MonoBehaviour
{
    [SerializeField] private float gravityValue;

    Intro BossIntro;

    BossHealthAppear BossHealth;

    private void Awake()
    {
        BossIntro = FindObjectOfType<Intro>();
        // BossHealthAppear hides its object in its own Start, so it may no longer be active when
        // this runs.
        BossHealth =  FindObjectOfType<BossHealthAppear>();   
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            BossIntro.BossFall(gravityValue);
            BossHealth.BossHealthAppears();
            // Deactivating here keeps a second entry from adding gravity again.
            gameObject.SetActive(false);
            


        }

    }

}
