/*
 * Moves this transform in the hierarchy: the setter attaches it under a non-null parent, Unparent
 * detaches it, and PullUpInHierarchie lifts it toward the root.
 */
using UnityEngine;

public class Parent : MonoBehaviour
{
    public Transform SetParent
    {
        set
        {
            if (value != null)
            {
                transform.SetParent(value);
            }
        }
    }
    public void Unparent()
    {
        transform.parent = null;
    }
    public void PullUpInHierarchie(int degree)
    {
        Transform parent = transform.parent;
        // Each step climbs one level but never past the root: with parent P under root R, degree 1
        // or 5 both end as a child of R.
        for (int i = 0; i < degree; i++)
        {
            if(parent != null && parent.parent != null)
            {
                parent = parent.parent;
            }
        }
        transform.SetParent(parent);
    }
}
