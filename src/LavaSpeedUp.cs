/*
 * When the lava enters this trigger, increases the lava's speed by LavaSpeed for good.
 */
using UnityEngine;

public class LavaSpeedUp : MonoBehaviour
{
    [SerializeField] private float LavaSpeed;

    LavaMovement lavaMovement;

    private void Awake()
    {
        lavaMovement = FindObjectOfType<LavaMovement>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "lava")
        {
            // This call also moves the lava one more step on that frame.
            lavaMovement.MoveToNextPoint(LavaSpeed);
        }
    }
}
