/*
 * Fires a spit projectile when J is pressed, the cooldown has passed and PlayerMovement reports no
 * horizontal input. The projectile is rotated 0 or 180 degrees on z to match the player's facing.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSpit : MonoBehaviour
{
    [SerializeField] float SpitCooldown;
    [SerializeField] GameObject Spits;
    [SerializeField] Transform SpitPoint;

    private Animator anim;
    /// <summary>
    /// Starting at infinity means the cooldown never blocks the first spit.
    /// </summary>
    private float cooldownTimer = Mathf.Infinity;
    private PlayerMovement playerMovement;
    private void Awake()
    {
       
        anim = GetComponent<Animator>();
        playerMovement = GetComponent<PlayerMovement>();

    }
    private void Update()
    {
        // cooldownTimer must be strictly greater than SpitCooldown.
        if(Input.GetKeyDown(KeyCode.J) && cooldownTimer > SpitCooldown && playerMovement.CanSpit())
            Attack();

        cooldownTimer += Time.deltaTime;
    }

    private void Attack()
    { 
        anim.SetTrigger("spit");
        cooldownTimer = 0;

        // A 180 degree turn flips transform.right, which Spit uses as its direction of travel.
        float ShootingDirection = playerMovement.facingRight == true ? 0f : 180f;

        Instantiate(Spits, SpitPoint.position, Quaternion.Euler(new Vector3(0f, 0f, ShootingDirection)));
    }

 
}
