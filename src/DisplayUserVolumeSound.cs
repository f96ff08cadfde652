/*
 * Passes the user's sound volume unchanged to a float event on each display.
 */
using UnityEngine;
using UnityEngine.Events;

public class DisplayUserVolumeSound : UserPropertyDisplayer
{
    [SerializeField] private FloatEvent onVolumeChange = new FloatEvent();
    public override void Display(User item)
    {
        onVolumeChange.Invoke(item.VolumeSound);
    }
}
