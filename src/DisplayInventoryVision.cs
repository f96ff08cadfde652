/*
 * Forwards the inventory's Vision count to an int event on every display, zero included.
 */
using UnityEngine;
using UnityEngine.Events;

public class DisplayInventoryVision : InventoryPropertyDisplayer
{
    [SerializeField] private IntEvent visionValueChange = new IntEvent();

    public override void Display(Inventory item)
    {
        visionValueChange.Invoke(item.Vision);
    }
}
