/*
 * Passes the user's music volume unchanged to a float event on each display.
 */
using UnityEngine;
using UnityEngine.Events;

public class DisplayUserVolumeMusic : UserPropertyDisplayer
{
    [SerializeField] private FloatEvent onVolumeChange = new FloatEvent();
    public override void Display(User item)
    {
        onVolumeChange.Invoke(item.VolumeMusic);
    }
}
