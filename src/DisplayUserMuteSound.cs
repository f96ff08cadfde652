/*
 * Raises onMuted or onNotMuted from the user's MuteSound flag, so exactly one of the two fires on
 * each display.
 */
using UnityEngine;
using UnityEngine.Events;

public class DisplayUserMuteSound : UserPropertyDisplayer
{
    [SerializeField] private UnityEvent onNotMuted = new UnityEvent();
    [SerializeField] private UnityEvent onMuted = new UnityEvent();

    public override void Display(User item)
    {
        if (item.MuteSound)
        {
            onMuted.Invoke();
        }
        else
        {
            onNotMuted.Invoke();
        }
    }
}
