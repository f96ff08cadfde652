/*
 * Reactivates the assigned fragment object whenever the level is drawn.
 */
using UnityEngine;

public class DisplayProgressLevelFragmentReset : ProgressLevelPropertyDisplayer {

    [SerializeField]
    GameObject fragment;

    public override void Display(Progress item) {

        fragment.SetActive(true);
    }
}
