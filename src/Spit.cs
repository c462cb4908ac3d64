/*
 * A projectile whose Rigidbody2D velocity is set every frame to its own right axis times speed, so
 * gravity and knocks cannot build up. It spawns an effect and is destroyed when it hits any of six
 * tags or when its lifetime ends.
 */
using UnityEngine;

public class Spit : MonoBehaviour
{
    [SerializeField] private float speed;
    [SerializeField] float SpitLifetime;
    [SerializeField] GameObject destroyEffect;
    [SerializeField] Rigidbody2D SpitRigidbody;
    // Start is called before the first frame update
    void Start()
    {
        // If a collision destroys the spit first, Unity drops this pending Invoke along with the
        // object.
        Invoke("DestroySpit", SpitLifetime);
    }

    // Update is called once per frame
    void Update()
    {
        //za premikanje v levo desno in sploh da steka
        SpitRigidbody.velocity = transform.right * speed;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Other spits and the Player are on the list, so the spit also breaks on contact with
        // them.
        if (collision.gameObject.tag == "box")
        {
            DestroySpit();
        }
        if (collision.gameObject.tag == "Player")
        {
            DestroySpit();
        }
        if (collision.gameObject.tag == "spit")
        {
            DestroySpit();
        }
        if(collision.gameObject.tag == "Boss")
        {
            DestroySpit();
        }
        if (collision.gameObject.tag == "ground")
        {
            DestroySpit();
        }
        if (collision.gameObject.tag == "wall")
        {
            DestroySpit();
        }


    }

    private void DestroySpit()
    {
        Instantiate(destroyEffect, transform.position, Quaternion.identity);
        // The object is removed at once, with no delay after the effect spawns.
        Destroy(gameObject);
    }
}
