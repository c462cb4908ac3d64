using UnityEngine;

/// <summary>
/// Starts one of two camera shake animations by trigger name on the camera's Animator.
/// </summary>
public class CameraShake : MonoBehaviour
{
    private Animator anim;
    int rand;

    private void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public void CamShake()
    {
        anim.SetTrigger("camshake02");
    }

    public void CamShakeThree()
    {
        anim.SetTrigger("camshake03");
    }
}
