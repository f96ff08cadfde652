/*
 * Exposes AddFragment for event wiring and passes the amount straight to its displayer.
 */
using UnityEngine;

public class DisplayUserLevelFragment : UserLevelPropertyDisplayer
{
    public void AddFragment(int value)
    {
        Displayer.AddFragment(value);
    }
}
