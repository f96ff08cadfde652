/*
 * Logs string, int or float values with this component as context, so selecting the console entry
 * highlights its object.
 */
using UnityEngine;

public class DebugText : MonoBehaviour
{
    public void DebugString(string value)
    {
        Debug.Log(value, this);
    }

    public void DebugInt(int value)
    {
        Debug.Log(value, this);
    }

    public void DebugFloat(float value)
    {
        Debug.Log(value, this);
    }
}
