/*
 * A Condition that holds only on the frame the named button goes down; the GameObject is ignored.
 */
using UnityEngine;

public class KeyPressedCondition : Condition
{
    [Header("Setup the Input Button, use Edit/Project Setting/Input")]
    [SerializeField]
    string button;

    public override bool IsValid(GameObject go)
    {
        return Input.GetButtonDown(button) ? true : false;
    }
}
