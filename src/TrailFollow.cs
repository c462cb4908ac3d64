using UnityEngine;

/// <summary>
/// Has no behaviour; any trail following is done elsewhere.
/// </summary>
public class TrailFollow : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }
}
