/*
 * Signals whether the user owns enough fragments to afford an item of the set cost, and a balance
 * equal to the cost counts as enough.
 */
using UnityEngine;
using UnityEngine.Events;

public class DisplayUserFragmentItemUnlocked : UserPropertyDisplayer {

    [SerializeField]
    int itemCost;

    [Space(10)]
    [SerializeField]
    UnityEvent onNotEnoughtFragment = new UnityEvent();
    [SerializeField]
    UnityEvent onEnoughtFragment = new UnityEvent();

    public override void Display(User item) {

        if (item.Fragment >= itemCost) {

            onEnoughtFragment.Invoke();
        } else {

            onNotEnoughtFragment.Invoke();
        }
    }
}
