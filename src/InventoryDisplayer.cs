/*
 * Binds the generic displayer to Inventory; the [Serializable] non-generic event subclass lets
 * Unity serialize it.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using System;

[Serializable]
public class InventoryEvent : UnityEvent<Inventory>
{
}

public class InventoryDisplayer : Displayer<Inventory, InventoryEvent>
{
}
