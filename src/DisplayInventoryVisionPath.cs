/*
 * Chooses between paired events depending on whether any vision is available, and spends one
 * vision charge each time vision is shown.
 */
using UnityEngine;
using UnityEngine.Events;

public class DisplayInventoryVisionPath : InventoryPropertyDisplayer
{
    [SerializeField] private UnityEvent onOwnVision = new UnityEvent();
    [SerializeField] private UnityEvent onNotOwnVision = new UnityEvent();

    [Space(10)]
    [SerializeField] private UnityEvent onDisplayVision = new UnityEvent();
    [SerializeField] private UnityEvent onNotDisplayVision = new UnityEvent();

    public override void Display(Inventory item)
    {
        // Own vision means a positive count or the unlimited flag, which is read from
        // Displayer.Item.
        if (item.Vision > 0 || Displayer.Item.UnlimitedVision)
        {
            onOwnVision.Invoke();
        }
        else
        {
            onNotOwnVision.Invoke();
        }
    }

    /// <summary>
    /// Raises onDisplayVision and uses one charge unless unlimited; with none left it raises
    /// onNotDisplayVision. Vision 1 becomes 0, so the next call takes the else branch.
    /// </summary>
    public void DisplayVision()
    {
        if (Displayer.Item.Vision > 0 || Displayer.Item.UnlimitedVision)
        {
            onDisplayVision.Invoke();
            if(!Displayer.Item.UnlimitedVision)
            {
                Displayer.Item.Vision--;
            }
        }
        else
        {
            onNotDisplayVision.Invoke();
        }
    }
}
