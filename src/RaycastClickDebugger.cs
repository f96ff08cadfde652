/*
 * Each frame, casts a ray from the main camera through the mouse position and logs the hit
 * object's name on a left-click.
 */
using UnityEngine;

public class RaycastClickDebugger : MonoBehaviour
{
    public void Update()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        // The cast runs every frame, but the log is written only in the frame the left button goes
        // down.
        if(Physics.Raycast(ray, out hit))
        {
            if(Input.GetMouseButtonDown(0))
            {
                Debug.Log(hit.collider.gameObject.name, hit.collider.gameObject);
            }
        }
    }
}
