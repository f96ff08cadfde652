/*
 * Copies the user's music volume onto the required AudioSource on every display.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class DisplayUserVolumeMusicAudioSource : UserPropertyDisplayer
{
    public override void Display(User item)
    {
        GetComponent<AudioSource>().volume = item.VolumeMusic;
    }
}
