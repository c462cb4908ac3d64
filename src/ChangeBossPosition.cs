/*
 * Trigger the boss passes through to change its jump and direction. On entry it starts
 * BossJumping's collider cycle, hands its own flags to BossMovement, and then switches itself off
 * and back on.
 */
using UnityEngine;

public class ChangeBossPosition : MonoBehaviour
{
    [SerializeField] private bool direction;
    [SerializeField] private bool jump;
    [SerializeField] private float discolCount;
    [SerializeField] private float abcolCount;

    public BoxCollider2D boxCollider2D;
    BossMovement bossMovement;
    BossJumping bossJumping;

    private void Start()
    {
        bossMovement = FindObjectOfType<BossMovement>();
        bossJumping = FindObjectOfType<BossJumping>();
        boxCollider2D = GetComponent<BoxCollider2D>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Boss")
        {
            // This turns the matching BossJumping trigger off right away and starts its timed
            // on-then-off cycle.
            bossJumping.DisCol();
            bossMovement.BossMove(jump, direction);
            // Disabling happens discolCount seconds after entry, and enabling comes abcolCount
            // seconds after that.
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
        // Clearing jump means every later entry only sets the direction and no longer makes the
        // boss jump.
        jump = false;
    }
}
