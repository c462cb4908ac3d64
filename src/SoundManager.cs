/*
 * Gives global access through a static instance that plays one-shot clips on this object's
 * AudioSource.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    AudioSource source;

    public static SoundManager instance { get; private set; }

    private void Awake()
    {
        // Each Awake overwrites instance, so if there are several of these, the last one to wake
        // is the one used.
        instance = this;

        source = GetComponent<AudioSource>();

    }


    public void PlaySound(AudioClip _sound)
    {
        // PlayOneShot layers clips over each other instead of replacing the current one.
        source.PlayOneShot(_sound);
    }
}
