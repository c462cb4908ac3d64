/*
 * Trigger box that picks the boss's next attack when the player enters it, then briefly switches
 * itself off and back on. Both the player and the boss touching it start the same off-then-on
 * cycle, timed by the two serialized delays.
 */
using UnityEngine;

public class AttackBox : MonoBehaviour
{

    /// <summary>
    /// Seconds before the collider is disabled (discolCount) and, after that, seconds before it is
    /// enabled again (abcolCount).
    /// </summary>
    [SerializeField] private float discolCount;
    [SerializeField] private float abcolCount;
    private int maxInt = 2;

    BossAttack attack;
    public BoxCollider2D boxCollider2D;
    BossMovement bossMovement;
    BossAttackSpikes bossSpikes;

    private void Start()
    {
        attack = FindObjectOfType<BossAttack>();
        bossSpikes = FindObjectOfType<BossAttackSpikes>();
        boxCollider2D = GetComponent<BoxCollider2D>();
        bossMovement = GetComponent<BossMovement>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            // Random.Range with int arguments excludes the upper bound, so with maxInt 2 this
            // yields 1 or 2 with equal odds; raising maxInt adds values that neither branch below
            // handles.
            int random = UnityEngine.Random.Range(1, maxInt + 1);
            if (random == 1) { attack.AttackLaserGoo(); }
            if (random == 2) { bossSpikes.HardJump(); }
            Invoke("DisCol", discolCount);
        }
        if (collision.tag == "Boss")
        {
            Invoke("DisCol", discolCount);
        }
    }

    /// <summary>
    /// Invoke looks these methods up by name, so renaming them breaks the cycle without a compile
    /// error.
    /// </summary>
    void DisCol()
    {      
        boxCollider2D.enabled = false;
        Invoke("AbCol", abcolCount);
    }

    void AbCol()
    {
        boxCollider2D.enabled = true;
    }
}
