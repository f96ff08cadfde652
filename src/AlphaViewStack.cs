using UnityEngine;

/// <summary>
/// Each direct child is one view with a CanvasGroup. Showing a view sets its alpha to 1 and the
/// others' to 0, and reports it on onView; SelectNone hides them all and reports null.
/// </summary>
public class AlphaViewStack : MonoBehaviour
{
    public TransformEvent onView = new TransformEvent();

    public void Select(Transform view)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<CanvasGroup>().alpha = transform.GetChild(i) == view ? 1f : 0f;
        }

        onView.Invoke(view != null && view.parent == transform ? view : null);
    }

    public void SelectNone()
    {
        Select(null);
    }
}
