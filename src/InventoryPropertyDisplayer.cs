/*
 * Closes the generic property displayer over Inventory, its event type and InventoryDisplayer.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryPropertyDisplayer : PropertyDisplayer<Inventory, InventoryEvent, InventoryDisplayer>
{
}
