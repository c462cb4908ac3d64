/*
 * Starts the lava sound once, when the scene starts.
 */
using UnityEngine;

public class LavaSounds : MonoBehaviour
{
    [SerializeField] private AudioSource lavaSound;

    private void Start()
    {
        lavaSound.Play();
    }
}
