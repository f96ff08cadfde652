/*
 * Relays the stack's view notifications as two inspector events: onView when the reported
 * transform is this component's own view, and onNotView otherwise.
 */
using UnityEngine;
using UnityEngine.Events;

public class AlphaViewStackListener : MonoBehaviour
{
    [SerializeField]
    private Transform view = default;
    [SerializeField]
    private AlphaViewStack alphaViewStack = default;
    [Space(10f)]
    [SerializeField]
    private UnityEvent onView = new UnityEvent();
    [SerializeField]
    private UnityEvent onNotView = new UnityEvent();

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps a disabled component from reacting and
    /// avoids duplicate handlers after it is re-enabled.
    /// </summary>
    private void OnEnable()
    {
        AddListeners();
    }

    private void OnDisable()
    {
        RemoveListeners();
    }

    private void AddListeners()
    {
        if(alphaViewStack != null)
        {
            alphaViewStack.onView.AddListener(OnView);
        }
    }

    private void RemoveListeners()
    {
        if(alphaViewStack != null)
        {
            alphaViewStack.onView.RemoveListener(OnView);
        }
    }

    public void OnView(Transform view)
    {
        // A null report always goes to onNotView, even when the view field is unassigned.
        if(view != null && this.view == view)
        {
            onView.Invoke();
        }
        else
        {
            onNotView.Invoke();
        }
    }
}
