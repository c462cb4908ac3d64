/*
 * Projectile that moves along its own right direction and, after LifeTime seconds, spawns an
 * effect and removes itself.
 */
using UnityEngine;

public class LaserGoo : MonoBehaviour
{
    [SerializeField] private float speed;
    [SerializeField] private float LifeTime;
    [SerializeField] GameObject destroyEffect;
    [SerializeField] private Rigidbody2D LaserGooRigidbody;

    private void Update()
    {

        // BossAttack sets the rotation to 0 or 180 degrees, and that choice flips transform.right
        // and so the direction of travel.
        LaserGooRigidbody.velocity = transform.right * speed;
        // This is scheduled on every frame. The first call fires LifeTime seconds after the first
        // frame, and destroying the object drops the rest.
        Invoke("DestroyLaserGoo", LifeTime);

    }

    void DestroyLaserGoo()
    {
  
        Instantiate(destroyEffect, transform.position, Quaternion.identity);
        Destroy(this.gameObject);
    }
}
