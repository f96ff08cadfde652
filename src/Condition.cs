using UnityEngine;

/// <summary>
/// A test that other components ask. A condition overrides either form, and a caller may ask
/// either: each form answers with the other.
/// </summary>
public abstract class Condition : MonoBehaviour
{
    public virtual bool IsValid()
    {
        return IsValid(gameObject);
    }

    public virtual bool IsValid(GameObject go)
    {
        return IsValid();
    }
}
