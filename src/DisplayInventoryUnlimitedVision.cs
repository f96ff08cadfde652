/*
 * Fires onUnlimitedVision when the displayed inventory has UnlimitedVision set; there is no event
 * for the unset case.
 */
using UnityEngine;
using UnityEngine.Events;

public class DisplayInventoryUnlimitedVision : InventoryPropertyDisplayer
{
    [SerializeField] private UnityEvent onUnlimitedVision = new UnityEvent();

    public override void Display(Inventory item)
    {
        if (item.UnlimitedVision)
        {
            onUnlimitedVision.Invoke();
        }
    }
}
