/*
 * Drives the player. Update reads horizontal input into velocity, facing, the walk animation and
 * the run sound, and it records jump presses and releases as flags that FixedUpdate acts on. A
 * jump turns gravity off and applies an upward impulse. Gravity returns when Space is released or
 * after JumpTimer seconds, so holding Space longer gives a higher jump. Contacts with four tags
 * count as standing, and an elevator parents the player so it rides along.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField] private float speed;
    [SerializeField] private float jumpPower;
    [SerializeField] private float gravityScale;
    [SerializeField] GameObject destroyEffect;
    [SerializeField] AudioSource runSound;
    [SerializeField] AudioSource jumpSound;
    [SerializeField] float JumpTimer = .5f;
    
    

    private Rigidbody2D body;
    private Animator anim;
    private bool isground;
    private int groundContacts;
    private float horizontalInput;
    [HideInInspector]
    public bool facingRight = true;
    private TrailRenderer trail;
    private BoxCollider2D boxCollider2D;
    private bool isMoving;
    
    private bool StartTimer;
    private float timer;
    private bool pressedJump;
    private bool releasedJump;

    private void Awake()
    {
        boxCollider2D = GetComponent<BoxCollider2D>();
        trail = GetComponent<TrailRenderer>();
        body = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        // timer starts full, and StopJump refills it after each jump.
        timer = JumpTimer;
    }

    private void Update()
    {
        horizontalInput = Input.GetAxis("Horizontal");

        // Only x is replaced, so the vertical speed from jumps and gravity carries over.
        body.velocity = new Vector2(horizontalInput * speed, body.velocity.y);
        // The 0.01 dead zone keeps the last facing when input is near zero, and a negative x scale
        // mirrors the sprite.
        if (horizontalInput > 0.01f)
        {
            transform.localScale = Vector3.one;
            facingRight = true;
        }
           
        else if (horizontalInput < -0.01f)
            {
            transform.localScale = new Vector3(-1, 1, 1);
            facingRight = false;
        }

        

        anim.SetBool("walk", horizontalInput != 0);
        anim.SetBool("isground", isground);


        // The run sound plays only while moving sideways on a surface. Play is called only when
        // the sound is silent, so the clip is not restarted every frame.
        if (body.velocity.x != 0 && isground)
        {
            isMoving = true;
        }
        else
        {
            isMoving = false;
        }
        

        if (isMoving)
        {
            if (!runSound.isPlaying)
            {
                runSound.Play();
                
            }
              
          
        }
        else
        runSound.Stop();

        
        // Input is read in Update because GetKeyDown is true for one frame only and could fall
        // between physics steps; FixedUpdate then uses the flags.
        if(Input.GetKeyDown(KeyCode.Space) && isground)
        {
            pressedJump = true;
        }

        if(Input.GetKeyUp(KeyCode.Space))
        {
            releasedJump = true;
        }

        // This counts how long the jump is held. For example, with JumpTimer 0.5, holding Space
        // past half a second forces a release as if the key had come up.
        if(StartTimer)
        {
            timer -= Time.deltaTime;
            if(timer <= 0)
            {
                releasedJump = true;
            }

        }
       
    
    }

   

    private void FixedUpdate()
    {
        if(pressedJump)
        {
            Jump();
        }
        if(releasedJump)
        {
            StopJump();
        }
       

    }

    private void Jump()
    {
        // With zero gravity the player keeps the impulse's upward speed unchanged until StopJump
        // restores gravity.
        body.gravityScale = 0;
        jumpSound.Play();
        body.AddForce(new Vector2(0f, jumpPower), ForceMode2D.Impulse);
        
        anim.SetTrigger("jump");
        // isground is cleared here, so another jump needs a new ground contact.
        isground = false;
        StartTimer = true;
        pressedJump = false;
    }
    public bool CanSpit()
    {
        // Spitting is allowed only while there is no horizontal input.
        return horizontalInput == 0f;
    }

    private void StopJump()
    {
        // This restores the serialized gravityScale and refills the timer for the next jump.
        body.gravityScale = gravityScale;
        timer = JumpTimer;
        StartTimer = false;
        releasedJump = false;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "ground" || collision.gameObject.tag == "elevator" || collision.gameObject.tag == "ceillingspike" || collision.gameObject.tag == "lava")
        {
            groundContacts++;
        }
        if (collision.gameObject.tag == "ground")
        {
            isground = true;
        }
        if(collision.gameObject.tag == "elevator")
        {
            // As a child of the elevator, the player moves with it; the exit handler below clears
            // the parent.
            transform.parent = collision.gameObject.transform; //nastavi da je child
            isground = true;
        }
        if(collision.gameObject.tag == "ceillingspike")
        {
            isground = true;
        }
        if(collision.gameObject.tag == "lava")
        {
            isground = true;
        }
        
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "elevator")
        {
            transform.parent = null;

        }
        // Standing ends only when the last of the contacts that count as standing is left.
        if ((collision.gameObject.tag == "ground" || collision.gameObject.tag == "elevator" || collision.gameObject.tag == "ceillingspike" || collision.gameObject.tag == "lava") && --groundContacts == 0)
        {
            isground = false;
        }
    }

    public void Dead()
    {
        // Only the collider size changes here, to 1 by 1.
        boxCollider2D.size = new Vector3(1, 1, 1);
    }

}
