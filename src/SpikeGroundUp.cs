using UnityEngine;

/// <summary>
/// Triggers the spike animation whenever an upward ray within distance hits the player.
/// </summary>
public class SpikeGroundUp : MonoBehaviour
{
    [SerializeField] private float distance;
    private Animator anim;


    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        Physics2D.queriesStartInColliders = false;

        RaycastHit2D hitInfo = Physics2D.Raycast(transform.position, Vector2.up, distance);
        Debug.DrawRay(transform.position, Vector2.up * distance, Color.red);
        // Fires the trigger every frame the player is above it.
        if (hitInfo.transform != null && hitInfo.transform.tag == "Player")
        {
            anim.SetTrigger("spikeactivate");
        }
    }
}
