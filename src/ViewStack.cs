/*
 * Treats the children of this transform as views, at most one of which is shown. Select activates
 * the given child and hides the others, and SelectNone hides them all. SelectNext and
 * SelectPrevious step from the first active child and wrap around at the ends. Changes are
 * reported through onViewChange, with null after SelectNone.
 */
using UnityEngine;
using UnityEngine.Events;

public class ViewStack : MonoBehaviour
{
    public GameObjectEvent onViewChange = new GameObjectEvent();

    public void SelectNone()
    {
        // With no children it returns before firing onViewChange.
        if (transform.childCount == 0)
            return;

        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        onViewChange.Invoke(null);
    }

    public void Select(GameObject selection)
    {
        if (transform.childCount == 0)
            return;

        for (int i = 0; i < transform.childCount; i++)
        {

            // If selection is not a child, every child is hidden and no event fires.
            if (transform.GetChild(i).gameObject == selection)
            {
                transform.GetChild(i).gameObject.SetActive(true);
                onViewChange.Invoke(transform.GetChild(i).gameObject);
            }
            else
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }

        }

    }


    public void SelectNext()
    {
        if (transform.childCount == 0)
            return;

        for (int i = 0; i < transform.childCount; i++)
        {
            // Only the first active child counts; if none is active, nothing changes and no event
            // fires.
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                // Wraps around: with 3 children, active index 2 moves to index 0.
                int next = transform.childCount > i + 1 ? i + 1 : 0;
                transform.GetChild(i).gameObject.SetActive(false);
                transform.GetChild(next).gameObject.SetActive(true);
                onViewChange.Invoke(transform.GetChild(next).gameObject);

                break;
            }

        }
    }

    public void SelectPrevious()
    {
        if (transform.childCount == 0)
            return;

        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                // Wraps the other way: with 3 children, active index 0 moves to index 2.
                int previous = i - 1 >= 0 ? i - 1 : transform.childCount - 1;
                transform.GetChild(i).gameObject.SetActive(false);
                transform.GetChild(previous).gameObject.SetActive(true);
                onViewChange.Invoke(transform.GetChild(previous).gameObject);
                break;
            }
        }
    }
}
