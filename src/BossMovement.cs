/*
 * Steers the boss from a stored direction flag and jump flag. Update applies them every frame, and
 * triggers replace them through BossMove. The direction flag sets which way the sprite faces and
 * the horizontal push while airborne. A jump is taken only when the boss is grounded. Each jump
 * hides the platform and spike objects, and the first landing on ground after a jump shakes the
 * camera.
 */
using UnityEngine;

public class BossMovement : MonoBehaviour
{
    [SerializeField] private float speed;
    [SerializeField] private float jumpPower;
    [SerializeField] private float count;

    Rigidbody2D body;


    float horizontalInput;
    bool isground = false;
    bool jumpShake;
    bool jumping;
    /// <summary>
    /// false means facing left and true means facing right. These are the values BossMove applies
    /// again on every frame.
    /// </summary>
    [SerializeField] bool direction = false;
    [SerializeField] bool jump = false;
    [HideInInspector]
    public bool facingLeft = true;

    Animator anim;


    public CameraShake cameraShake;
    bool jumps = false;
    Vector3 velocity = new Vector3(0, 0, 0);

    AppearPlatform appearPlatform;
    BossSpikeAppearDisappear spikesAppear;

    private void Start()
    {
        spikesAppear = FindObjectOfType<BossSpikeAppearDisappear>();
        appearPlatform = FindObjectOfType<AppearPlatform>();
        cameraShake = FindObjectOfType<CameraShake>();

        body = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }
    void Update()
    {
        Move();
    }
    private void Move()
    {
        BossMove(jump, direction);    
    }

    /// <summary>
    /// The arguments are stored before use, so a single call from a trigger changes the boss's
    /// behaviour on every later frame.
    /// </summary>
    public void BossMove(bool _jump, bool _direction)
    {
        jump = _jump;
        direction = _direction;

        // Facing left flips the sprite with a negative x scale and, while airborne after a jump,
        // sets the horizontal speed to +speed. Facing right sets it to -speed.
        if (direction == false)//left
        {
            transform.localScale = new Vector3(-2, 2, 1);
            facingLeft = true;


            // jumping is set only in Jump and is not cleared anywhere in this class, so after the
            // first jump the horizontal push applies whenever the boss is off the ground.
            if (!isground && jumping == true)
            {
                body.velocity = new Vector2(speed, body.velocity.y);
            }
        }
        else if (direction == true)//right
        {
            transform.localScale = new Vector3(2, 2, 1);
            facingLeft = false;
      

            if (!isground && jumping == true)
            {
                body.velocity = new Vector2(-speed, body.velocity.y);


            }
        }
        // The ground check means a jump flag that stays true causes one jump per landing, not one
        // jump per frame.
        if (jump == true && isground)
        {
            Jump();
        }
        anim.SetBool("isground", isground);
    }


    /// <summary>
    /// Only the vertical speed is replaced. isground stays false until OnCollisionEnter2D sees
    /// ground or the player again.
    /// </summary>
    private void Jump()
    {
        body.velocity = new Vector2(body.velocity.x, jumpPower);
        anim.SetTrigger("bossjump");
        isground = false;
        jumpShake = true;
        jumping = true;
        appearPlatform.Disappear();
        spikesAppear.SpikesDisappear();
    }

    public bool CanAttack()
    {
        return isground;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {

        // Touching the player also counts as being grounded, so the boss can jump off the player.
        if (collision.gameObject.tag == "ground" || collision.gameObject.tag == "Player")
        {
            isground = true;
        }

        // jumpShake makes the shake happen once per jump, and only on landing on ground, not on
        // the player.
        if (collision.gameObject.tag == "ground" && jumpShake == true)
        {
            cameraShake.CamShakeThree();
            jumpShake = false;
        }
    }


}
