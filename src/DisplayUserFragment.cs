/*
 * Forwards the user's Fragment count to an int event each time the user is displayed.
 */
using UnityEngine;
using UnityEngine.Events;

public class DisplayUserFragment : UserPropertyDisplayer
{
    [SerializeField] private IntEvent fragmentValueChange = new IntEvent();

    public override void Display(User item)
    {
        fragmentValueChange.Invoke(item.Fragment);
    }
}
