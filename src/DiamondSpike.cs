/*
 * A falling spike that breaks either when its lifetime runs out or when it hits an object with one
 * of seven tags. Breaking plays a sound, spawns an effect at its position and removes the object
 * shortly afterwards, and the destroyed flag makes that happen only once.
 */
using UnityEngine;

public class DiamondSpike : MonoBehaviour
{
    [SerializeField] private float speed;
    [SerializeField] float SpikeLifetime;
    [SerializeField] GameObject destroyEffect;
    [SerializeField] Rigidbody2D SpikeRigidbody;
    [SerializeField] AudioSource fallingSpikeSound;
    bool destroyed;
    // Start is called before the first frame update
    void Start()
    {
        // This lifetime timer starts at spawn and calls the same DestroySpike that a collision
        // calls.
        Invoke("DestroySpike", SpikeLifetime);
    }

    // Update is called once per frame
    void Update()
    {
       
        // speed is copied to gravityScale every frame, so changing it in the Inspector during play
        // changes the fall at once.
        SpikeRigidbody.gravityScale = speed;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Each of these tags breaks the spike; a contact with any other tag leaves it falling.
        if (collision.gameObject.tag == "box")
        {
            DestroySpike();
        }
        if (collision.gameObject.tag == "Player")
        {
            DestroySpike();
        }
        if (collision.gameObject.tag == "spit")
        {
            DestroySpike();
        }
        if (collision.gameObject.tag == "Boss")
        {
            DestroySpike();
        }
        if (collision.gameObject.tag == "ground")
        {
            DestroySpike();
         
        }
        if (collision.gameObject.tag == "wall")
        {
            DestroySpike();
            
        }
        if (collision.gameObject.tag == "elevator")
        {
            DestroySpike();

        }
    }

    private void DestroySpike()
    {
        // A second hit or the lifetime ending during the delay below must not break it again.
        if (destroyed)
        {
            return;
        }
        destroyed = true;
        fallingSpikeSound.Play();
        Instantiate(destroyEffect, transform.position, Quaternion.identity);
        // The 0.1 second delay keeps the spike in the scene briefly after its sound starts and its
        // effect spawns.
        Destroy(gameObject, 0.1f);
    }

}
