/*
 * Passes the inventory's current geometry mesh to onGeometryChange listeners each time the
 * inventory is displayed.
 */
using UnityEngine;
using UnityEngine.Events;

public class DisplayInventoryCurrentGeometryMesh : InventoryPropertyDisplayer
{
    public MeshEvent onGeometryChange = new MeshEvent();

    public override void Display(Inventory item)
    {
        onGeometryChange.Invoke(item.GetCurrentGeometryMesh());
    }
}
