/*
 * Mirror of ChangeBossPosition that works with BossJumpingLeft. On boss entry it starts that
 * trigger's collider cycle, applies its own flags to BossMovement, and then disables and
 * re-enables itself on a timer.
 */
using UnityEngine;

public class ChangeBossPositionLeft : MonoBehaviour
{
    [SerializeField] private bool direction;
    [SerializeField] private bool jump;
    [SerializeField] private float discolCount;
    [SerializeField] private float abcolCount;

    public BoxCollider2D boxCollider2D;
    BossMovement bossMovement;
    BossJumpingLeft bossJumping;

    private void Start()
    {
        bossMovement = FindObjectOfType<BossMovement>();
        bossJumping = FindObjectOfType<BossJumpingLeft>();
        boxCollider2D = GetComponent<BoxCollider2D>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Boss")
        {
            // Uses the BossJumpingLeft instance found at start, so a scene with several of them
            // gets whichever one FindObjectOfType returns.
            bossJumping.DisCol();
            bossMovement.BossMove(jump, direction);
            Invoke("DisCol", discolCount);
        }
    }

    void DisCol()
    {
        boxCollider2D.enabled = false;
        Invoke("AbCol", abcolCount);
    }

    void AbCol()
    {
        boxCollider2D.enabled = true;
        // After the first pass, jump stays false, so later entries only change the boss's
        // direction.
        jump = false;
    }
}
