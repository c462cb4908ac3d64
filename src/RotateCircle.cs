using UnityEngine;

/// <summary>
/// Spins about Z; RotationSpeed is degrees per second, negated for clockwise.
/// </summary>
public class RotateCircle : MonoBehaviour
{
    private float rotZ;
    [SerializeField] private float RotationSpeed;
    [SerializeField] private bool ClockwiseRotation;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (ClockwiseRotation == false)
        {
            // rotZ grows without bound; Euler handles values beyond 360.
            rotZ += Time.deltaTime * RotationSpeed;
        }
        else
        {
            rotZ += -Time.deltaTime * RotationSpeed;
        }
        transform.rotation = Quaternion.Euler(0f, 0f, rotZ);
    }
}
