/*
 * Matches BossJumping: it gives the boss its stored jump and direction flags on entry and ends the
 * laser goo attack. ChangeBossPositionLeft calls DisCol to run the collider through off, on for a
 * while, then off again.
 */
using UnityEngine;

public class BossJumpingLeft : MonoBehaviour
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
    /// The flags stick, because BossMovement.Update applies the last ones it was given again every
    /// frame.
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
    /// Off now, on again after abcolCount seconds, and off for good discolCount seconds after that,
    /// until the next DisCol call.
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
