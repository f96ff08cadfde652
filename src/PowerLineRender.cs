/*
 * Draws a swaying wire between two transforms with the LineRenderer, in the editor as well as in
 * play. Each frame it spaces points along the straight segment, shifts each vertically by animated
 * Perlin noise and pins the end points.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(LineRenderer))]
public class PowerLineRender : MonoBehaviour
{
    [SerializeField]
    private float speed = 0.5f;

    [SerializeField]
    private float scale = 1;

    [SerializeField]
    private float height = 1;

    [SerializeField]
    private float positionPerUnit;

    [SerializeField]
    private Transform startPoint;


    [SerializeField]
    private Transform endPoint;

    private LineRenderer line;

    private int positionCount;

    private void Awake()
    {
        line = GetComponent<LineRenderer>();
    }

    private void Update()
    {
        // Point count is density times distance, truncated and capped at 50: 2 per unit over 7.3
        // units gives 14.
        positionCount = Mathf.Clamp((int)(positionPerUnit * Vector3.Distance(startPoint.position, endPoint.position)), 0, 50);
        // The line is cleared when no point fits or the start is not below the end.
        if (positionCount > 0 && startPoint.position.y < endPoint.position.y)
        {
            line.positionCount = positionCount;
            for (int i = 0; i < positionCount; i++)
            {
                Vector3 point = Vector3.Lerp(startPoint.position, endPoint.position, (float)i / (positionCount - 1));
                // Noise of about 0 to 1 scaled by height, then lowered by half the height, centres
                // the sway on the segment.
                float newY = height * Mathf.PerlinNoise(
                    Time.time * speed + i * scale,
                    Time.time * speed + i * scale);
                line.SetPosition(i, new Vector3(point.x, (newY - height / 2) + point.y, point.z));
            }

            // The ends are overwritten after the loop so the wire stays attached whatever the
            // noise gives.
            line.SetPosition(0, startPoint.position);
            line.SetPosition(positionCount - 1, endPoint.position);
        }
        else
        {
            line.positionCount = 0;
        }
    }
}
