/*
 * Moves an elevator between the Down and Up transforms. While standing within 2.5 units of the
 * switch, the player presses E to send it the other way. Each frame the elevator moves toward the
 * current end, and the lift sound stops on arrival.
 */
using UnityEngine;

public class ElevatorMovement : MonoBehaviour
{
    public Transform Player;
    public Transform ElevatorSwitch;
    public Transform Up;
    public Transform Down;
    public SpriteRenderer elevator;
    bool movingUp;
    bool elevatorup;
    [SerializeField] private AudioSource elevatorLiftSound;
    [SerializeField] private AudioSource elevatorArriveSound;

    [SerializeField] private float speed;

    private void Start()
    {
    }
    private void Update()
    {
        StartElevator();
    }

    void StartElevator()
    {
        // GetKeyDown is true only on the frame the key goes down, so holding E does not send the
        // elevator back and forth.
        if (Vector2.Distance(Player.position, ElevatorSwitch.position) < 2.5f && Input.GetKeyDown("e"))
        {
            // A direction is chosen only when the elevator is at or past an end. A press in
            // mid-travel finds neither branch true and is ignored.
            if (transform.position.y <= (Down.position.y))
            {
                elevatorLiftSound.Play();
                movingUp = true;
            }

            else if (transform.position.y >= (Up.position.y))
            {
                elevatorLiftSound.Play();
                movingUp = false;
            }
        }
        // movingUp starts false, so the elevator first moves toward Down. After that it keeps
        // moving toward whichever end was chosen last.
        if (movingUp)
        {
            // Vector2.MoveTowards never overshoots, so the position ends up exactly at the target.
            // Unity's == for Vector3 treats positions within about 1e-5 as equal.
            transform.position = Vector2.MoveTowards(transform.position, Up.position, speed * Time.deltaTime);
            if(transform.position == Up.position)
            {
                elevatorLiftSound.Stop();
                return;
            }
        }

        else
        {
            transform.position = Vector2.MoveTowards(transform.position, Down.position, speed * Time.deltaTime);
            if(transform.position == Down.position)
            {
                elevatorLiftSound.Stop();
            }
        }
    }
}
