/*
 * Raises onNoAds when the displayed inventory has NoAds set; when it is unset, nothing fires.
 */
using UnityEngine;
using UnityEngine.Events;

public class DisplayInventoryNoAds : InventoryPropertyDisplayer
{
    [SerializeField] private UnityEvent onNoAds = new UnityEvent();

    public override void Display(Inventory item)
    {
        if (item.NoAds)
        {
            onNoAds.Invoke();
        }
    }
}
