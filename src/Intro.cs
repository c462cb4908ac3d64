/*
 * Lets a trigger raise the boss's gravity scale so it drops in, and shakes the camera whenever the
 * boss hits ground.
 */
using UnityEngine;

public class Intro : MonoBehaviour
{
    Rigidbody2D rb;
    /// <summary>
    /// Never assigned here, so Update adds zero. The gravity change comes from IntroBox calling
    /// BossFall.
    /// </summary>
    float gravityValue;
    public CameraShake cameraShake;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        cameraShake = FindObjectOfType<CameraShake>();
    }

    private void Update()
    {
        BossFall(gravityValue);
    }

    public void BossFall(float _gravityValue)
    {
        // The value adds to the current gravity scale rather than replacing it.
        rb.gravityScale += _gravityValue;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "ground")
        {
            cameraShake.CamShake();
        }
    }
}
