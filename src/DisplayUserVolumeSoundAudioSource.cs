/*
 * Copies the user's sound volume onto the required AudioSource on every display.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class DisplayUserVolumeSoundAudioSource : UserPropertyDisplayer
{
    public override void Display(User item)
    {
        GetComponent<AudioSource>().volume = item.VolumeSound;
    }
}
