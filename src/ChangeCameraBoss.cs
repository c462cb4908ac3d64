/*
 * Does the same as ChangeCamera, but deactivates itself after the first player entry, so its
 * settings are added to the camera only once.
 */
using UnityEngine;

public class ChangeCameraBoss : MonoBehaviour
{
    [SerializeField] private float Size;
    [SerializeField] private float followSpeed;
    [SerializeField] private float yOffset;
    [SerializeField] private float xOffset;
    [SerializeField] private float condition;

    CameraMovement cameraMovement;

    private void Awake()
    {
        cameraMovement = FindObjectOfType<CameraMovement>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            cameraMovement.CameraChange(yOffset, xOffset, followSpeed, Size, condition);
            // Deactivating right after the call stops later entries from adding the same offsets
            // and condition again.
            gameObject.SetActive(false);
        }
    }
}
