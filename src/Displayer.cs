/*
 * Generic base for components that show a ScriptableObject item. It loads the item's saved state
 * on Awake, subscribes Display to the item's OnValueChange while enabled, and passes the item to
 * the onDisplay event each time Display runs.
 */
using UnityEngine;
using UnityEngine.Events;

// Generic Displayer
// You can inherit from this class is you can build your own displayer

public class Displayer<ITEM, EVENT> : MonoBehaviour
    where ITEM : ScriptableObject, IValueChangeNotifier, ISaveHandler
    where EVENT : UnityEvent<ITEM>
{
    [SerializeField]
    private ITEM item;
    /// <summary>
    /// Logs an error pointing at this object and returns null when no item is assigned.
    /// </summary>
    public ITEM Item { get { if (item != null) { return item; } else { Debug.LogError("Displayer " + this.transform.name + " does not contain any item to display", this.transform); return null; } } }
    public EVENT onDisplay;

    private void Awake()
    {
        if (Item is ISaveHandler)
        {
            Item.Load();
        }
    }

    private void OnEnable()
    {
        if (Item is IValueChangeNotifier)
        {
            StartListening();
        }
    }
    private void OnDisable()
    {
        if (Item is IValueChangeNotifier)
        {
            StopListening();
        }
    }

    private void StartListening()
    {
        Item.OnValueChange.AddListener(Display);
    }
    private void StopListening()
    {
        Item.OnValueChange.RemoveListener(Display);
    }

    public virtual void Display()
    {
        onDisplay.Invoke(item);
    }
}
