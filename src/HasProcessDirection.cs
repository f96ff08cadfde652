/*
 * Reports whether the direction list holds any entries. A positive count goes to onHasDirection
 * together with the count, and zero fires onNotHasDirection.
 */
using UnityEngine;
using UnityEngine.Events;

public class HasProcessDirection : ProcessDirectionPropertyDisplayer
{
    [SerializeField] private IntEvent onHasDirection = new IntEvent();
    [SerializeField] private UnityEvent onNotHasDirection = new UnityEvent();

    public override void Display(ProcessDirection item)
    {
        if(item.Count > 0)
        {
            onHasDirection.Invoke(item.Count);
        }
        else
        {
            onNotHasDirection.Invoke();
        }
    }
}
