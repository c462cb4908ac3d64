/*
 * Runs the boss's hard jump attack. It first ends any laser goo attack, then launches the boss
 * upward and starts the jump animation. After countSpikesAppear seconds it turns on the spike
 * object.
 */
using UnityEngine;

public class BossAttackSpikes : MonoBehaviour
{
    [SerializeField] private float jumpPower;
    [SerializeField] private float countSpikesAppear;

    Rigidbody2D body;
    Animator anim;
    BossAttack attack;
    BossSpikeAppearDisappear attackSpikes;

    private void Start()
    {
        attack = FindObjectOfType<BossAttack>();
        attackSpikes = FindObjectOfType<BossSpikeAppearDisappear>();
        body = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }

    public void HardJump()
    {
        attack.EndAttack();
        // Only the vertical speed is replaced, so the boss keeps whatever horizontal speed it
        // already had.
        body.velocity = new Vector2(body.velocity.x, jumpPower);
        anim.SetTrigger("bossjump");
        // Invoke finds Appeared by name, so its spelling must not change.
        Invoke("Appeared", countSpikesAppear); 
    }

    void Appeared()
    {
        attackSpikes.SpikesAppear();
    }
}
