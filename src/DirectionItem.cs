using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One arrow of the move list: a run of equal moves with its count.
/// </summary>
public class DirectionItem : MonoBehaviour
{
    [SerializeField] private Text count;
    [SerializeField] private Transform arrow;
    [SerializeField] private int arrowId;

    /// <summary>
    /// Angles of an upward arrow for forward, back, right and left, in the order of Direction.
    /// </summary>
    private static readonly float[] angles = { 0f, 180f, 270f, 90f };

    public int ArrowId
    {
        set
        {
            arrowId = value;
        }
    }

    public void ArrowCount(int value)
    {
        count.text = value.ToString();
    }

    public void ArrowDirection(Direction direction)
    {
        arrow.rotation = Quaternion.Euler(new Vector3(0f, 0f, angles[(int)direction]));
    }
}
