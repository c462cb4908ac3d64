/*
 * Moves the camera toward a target each frame, using offsets and a follow speed that triggers
 * change. With condition at zero or below it follows target. Above zero it follows camBoss, sets
 * the orthographic size to 19, and enables the Animator after Count seconds.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    [SerializeField] private float FollowSpeed;
    [SerializeField] private float yOffset;
    [SerializeField] private float xOffset;
    [SerializeField] private Transform target;
    [SerializeField] private Transform camBoss;

    Animator anim;
    [SerializeField] private float Count;

    /// <summary>
    /// These fields are not assigned here, so the per-frame CameraChange call adds zero to every
    /// setting and only moves the camera.
    /// </summary>
    float yValue;
    float xValue;
    float followspeedValue;
    float camsize;
    float condition = 0;
    private Camera cam;
    private float height;
    private float width;

    public void Awake()
    {
        cam = GetComponent<Camera>();
        anim = GetComponent<Animator>();
    }
    public void Update()
    {
        CameraChange(yValue, xValue, followspeedValue, camsize, 0);
    }

    /// <summary>
    /// The arguments add to the current settings rather than replacing them. A trigger passing
    /// yValue 2 twice raises yOffset by 4 in total, and a positive cond moves the camera to boss
    /// mode for good.
    /// </summary>
    public void CameraChange(float yValue, float xValue, float followspeedValue, float camerasize, float cond)
    {
        yOffset += yValue;
        xOffset += xValue;
        FollowSpeed += followspeedValue;
        condition += cond;
        camsize = 19f;

        if (condition <= 0)
        {
            Vector3 targetPosition = new Vector3(target.position.x + xOffset, target.position.y + yOffset, -10);
            // The interpolation factor depends on the frame time. FollowSpeed 2 at 60 fps gives
            // about 0.033, so each frame covers roughly 3% of the remaining distance.
            transform.position = Vector3.Slerp(transform.position, targetPosition, FollowSpeed * Time.deltaTime);
        }

        else
        {
            Vector3 targetPosition = new Vector3(camBoss.position.x + xOffset, camBoss.position.y + yOffset, -10);
            transform.position = Vector3.Slerp(transform.position, targetPosition, FollowSpeed * Time.deltaTime);

            cam.orthographicSize = camsize;
            // In boss mode this is scheduled again on every frame, so the Animator turns on Count
            // seconds after boss mode begins.
            Invoke("EnableAnimator", Count);
        }
    }

    void EnableAnimator()
    {
        anim.enabled = true;
    }
}
