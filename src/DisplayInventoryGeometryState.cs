/*
 * Fires events that reflect the lock and selection state of the geometry numbered id each time the
 * inventory is displayed, so scene objects can show that geometry's state.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DisplayInventoryGeometryState : InventoryPropertyDisplayer
{
    [SerializeField] private int id;


    [Space(10)]
    [SerializeField] private UnityEvent onGeometryUnlocked = new UnityEvent();
    [SerializeField] private UnityEvent onGeometryLocked = new UnityEvent();

    [SerializeField] private UnityEvent onGeometrySelected = new UnityEvent();




    public override void Display(Inventory item)
    {
       
        if (item.IsGeometryUnlocked(id))
        {
            onGeometryUnlocked.Invoke();
        }
        else
        {
            onGeometryLocked.Invoke();
        }

        // This check is separate from the lock check, so a selected geometry fires its lock-state
        // event and then onGeometrySelected.
        if (item.IsGeometrySelected(id))
        {
            onGeometrySelected.Invoke();
        }

    }
}
