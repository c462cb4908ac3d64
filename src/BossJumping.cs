/*
 * Trigger that hands the boss its stored jump and direction flags when the boss enters, and ends
 * any laser goo attack in progress. ChangeBossPosition calls DisCol to run the collider through
 * off, then on for a while, then off again.
 */
using UnityEngine;

public class BossJumping : MonoBehaviour
{

    [SerializeField] private bool direction;
    [SerializeField] private bool jump;
    [SerializeField] private float discolCount;
    [SerializeField] private float abcolCount;

    public BoxCollider2D boxCollider2D;
    BossMovement bossMovement;
    BossAttack attack;

    private void Start()
    {
        bossMovement = FindObjectOfType<BossMovement>();
        attack = FindObjectOfType<BossAttack>();
        boxCollider2D = GetComponent<BoxCollider2D>();
    }

    /// <summary>
    /// BossMovement keeps these flags and applies them again every frame, so they stay in effect
    /// until another trigger replaces them.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Boss")
        {
            bossMovement.BossMove(jump, direction);
            attack.EndAttack();
        }
    }

    /// <summary>
    /// The sequence is: off now, back on after abcolCount seconds, then off again discolCount
    /// seconds later. It stays off until DisCol runs again.
    /// </summary>
    public void DisCol()
    {       
        boxCollider2D.enabled = false;
        Invoke("AbCol", abcolCount);
    }

    private void AbCol()
    {
        boxCollider2D.enabled = true;
        Invoke("ForeverDisCol", discolCount);
    }

    private void ForeverDisCol()
    {

        boxCollider2D.enabled = false;

    }
}
