/*
 * Keeps a target, defaulting to this transform, inside a box, moving it each frame to the box's
 * nearest point; it also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PositionClamper : MonoBehaviour
{
    [SerializeField]
    private Bounds bounds;

    [SerializeField]
    private Transform target;

    private void Start()
    {
        if(target == null)
        {
            target = transform;
        }
        DrawBounds();
    }

    private void Update()
    {
        target.position = bounds.ClosestPoint(target.position);
    }

    private void DrawBounds()
    {
        // The box is set once in Start, so later moves or rescaling don't change it; scale (1,1,1)
        // gives a 2-unit cube.
        bounds.size = transform.localScale * 2;
        bounds.center = transform.position;
    }
}
