/*
 * Scrolls the renderer's texture by setting its main texture offset each frame to speed times
 * elapsed time, per axis.
 */
using UnityEngine;

public class OffsetScaler : MonoBehaviour
{
    [SerializeField]
    private bool shared;

    [SerializeField]
    private Vector2 speed;

    public void speedX(float x)
    {
        speed.x = x;
    }

    public void speedY(float y)
    {
        speed.y = y;
    }

    private void Update()
    {
        Material material = GetComponent<Renderer>().sharedMaterial;

        // A zero-speed axis keeps its current offset; a moving axis is absolute, not accumulated:
        // speed 0.5 at time 4 gives offset 2.
        material.mainTextureOffset = new Vector2(
            speed.x != 0 ? speed.x * Time.time : material.mainTextureOffset.x,
            speed.y != 0 ? speed.y * Time.time : material.mainTextureOffset.y);
    }
}
