using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by name through the AudioSource on the same object.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public List<AudioClip> sounds = new List<AudioClip>();

    public void PlaySound(string soundName)
    {
        AudioSource audioSource = GetComponent<AudioSource>();
        audioSource.clip = sounds.Find(sound => sound.name == soundName);
        audioSource.Play();
    }
}
