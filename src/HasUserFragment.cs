/*
 * A condition that holds when the user shown by the linked or parent UserDisplayer has at least
 * one fragment.
 */
using UnityEngine;

public class HasUserFragment : Condition {

    [SerializeField]
    UserDisplayer user;

    void Awake() {

        if (user == null) {

            user = GetComponentInParent<UserDisplayer>();
        }
    }

    public override bool IsValid() {

        if (user.Item.Fragment > 0) {

            return true;
        }

        return false;
    }
}
