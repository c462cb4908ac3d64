/*
 * Shows or hides the object by switching its scale between a 7-wide bar and zero.
 */
using UnityEngine;

public class AppearPlatform : MonoBehaviour
{
    public void Appear()
    {
        transform.localScale = new Vector3(7, 1, 1);
    }

    public void Disappear()
    {
        transform.localScale = new Vector3(0, 0, 0);
    }
}
