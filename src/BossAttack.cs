/*
 * Runs the boss's laser goo attack. AttackLaserGoo waits ActivateOpenMouthCooldown seconds and
 * then fires the open-mouth animation trigger. Volleys of three LaserGoo projectiles start in
 * LasserGoo, which then keeps alternating with LaserGoo2 until EndAttack runs. EndAttack cancels
 * every pending Invoke on this component and hides the platform, which AppearGround shows again.
 */
using UnityEngine;

public class BossAttack : MonoBehaviour
{
    [SerializeField] private float ActivateOpenMouthCooldown;

    [SerializeField] private GameObject LaserGoo;
    [SerializeField] private Transform LaserGooPoint1;
    [SerializeField] private Transform LaserGooPoint2;
    [SerializeField] private Transform LaserGooPoint3;
    [SerializeField] private float ShotsBetween;

    private Animator anim;
    BossMovement bossMovement;
    AppearPlatform appearPlatform;


    void Start()
    {
        anim = GetComponent<Animator>();
        bossMovement = GetComponent<BossMovement>();
        appearPlatform = FindObjectOfType<AppearPlatform>();
    }

    //--------LaserGoo attack----------//
    public void AttackLaserGoo()
    {
        // Only schedules the animation, so calling this again before the delay runs out queues a
        // second trigger.
        Invoke("Attack", ActivateOpenMouthCooldown);
    }

    void Attack()
    {
        anim.SetTrigger("bossopenmouth");
    }

    /// <summary>
    /// Spawns one projectile at each of the three points. LaserGoo moves along its own
    /// transform.right, so 0 degrees sends it one way when the boss faces left and 180 degrees
    /// flips it for the right.
    /// </summary>
    void LasserGoo()
    {
        float rotationZ = bossMovement.facingLeft ? 0f : 180f;
        Instantiate(LaserGoo, LaserGooPoint1.position, Quaternion.Euler(new Vector3(0f, 0f, rotationZ)));
        Instantiate(LaserGoo, LaserGooPoint2.position, Quaternion.Euler(new Vector3(0f, 0f, rotationZ)));
        Instantiate(LaserGoo, LaserGooPoint3.position, Quaternion.Euler(new Vector3(0f, 0f, rotationZ)));
        // LasserGoo and LaserGoo2 schedule each other by name, so a volley goes out every
        // ShotsBetween seconds with no end of its own. Both names must match the method names
        // exactly.
        Invoke("LaserGoo2", ShotsBetween);
    }

    void LaserGoo2()
    {
        float rotationZ = bossMovement.facingLeft ? 0f : 180f;
        Instantiate(LaserGoo, LaserGooPoint1.position, Quaternion.Euler(new Vector3(0f, 0f, rotationZ)));
        Instantiate(LaserGoo, LaserGooPoint2.position, Quaternion.Euler(new Vector3(0f, 0f, rotationZ)));
        Instantiate(LaserGoo, LaserGooPoint3.position, Quaternion.Euler(new Vector3(0f, 0f, rotationZ)));
        Invoke("LasserGoo", ShotsBetween);
    }

    public void EndAttack()
    {
        // CancelInvoke with no arguments also drops a pending Attack call, so an open-mouth
        // trigger still waiting on its cooldown is called off too.
        CancelInvoke();
        appearPlatform.Disappear();
    }

    void AppearGround()
    {
        appearPlatform.Appear();
    }
}
