/*
 * Shows one fragment of the level its parent displayer points to. Each draw fires the earned or
 * the not-earned event, and a reset event fires when the displayer signals a level reset.
 */
using UnityEngine;
using UnityEngine.Events;

public class DisplayProgressLevelFragment : ProgressLevelPropertyDisplayer {

    [SerializeField]
    int idFragment;
    [SerializeField]
    UnityEvent onFragmentNotEarned = new UnityEvent();
    [SerializeField]
    UnityEvent onFragmentEarned = new UnityEvent();
    [SerializeField]
    UnityEvent onFragmentReset = new UnityEvent();

    void Start() {

        // Reset reaches this component through the displayer's event rather than through Display.
        Displayer.onLevelReset.AddListener(ResetFragment);
    }

    public override void Display(Progress item) {

        if (item.IsFragmentEarned(Displayer.Id, idFragment) == false) {

            onFragmentNotEarned.Invoke();
        } else {

            onFragmentEarned.Invoke();
        }
    }

    void ResetFragment() {

        onFragmentReset.Invoke();
    }

    public void SetFragmentEarned() {

        if (Displayer.Item.IsFragmentEarned(Displayer.Id, idFragment) == false) {

            Displayer.SetFragmentEarned(idFragment);
        } else {

            Displayer.SetFragmentEarned(idFragment);
        }
    }
}
