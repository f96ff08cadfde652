/*
 * Raises onRated only when the displayed inventory's Rate flag is set; an unset flag raises
 * nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class DisplayInventoryRate : InventoryPropertyDisplayer
{
    [SerializeField] private UnityEvent onRated = new UnityEvent();

    public override void Display(Inventory item)
    {
        if (item.Rate)
        {
            onRated.Invoke();
        }
    }
}
