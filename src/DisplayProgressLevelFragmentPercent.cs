/*
 * Reports the share of earned fragments in a fixed level, as a value from 0 to 1, through
 * onPercentChange.
 */
using UnityEngine;

public class DisplayProgressLevelFragmentPercent : ProgressPropertyDisplayer {

    [SerializeField]
    int idLevel;

    [SerializeField]
    FloatEvent onPercentChange = new FloatEvent();

    public override void Display(Progress item) {

        int maxFragment = item.GetFragmentLenght(idLevel);
        int currentFragment = 0;

        for (int i = 0; i < maxFragment; i++) {

            if (item.IsFragmentEarned(idLevel, i)) {

                currentFragment++;
            }
        }

        // E.g. 3 of 4 earned gives 0.75, while a level with no fragments gives 0/0, which is NaN
        // and is reported as 1.
        float percent = (float)currentFragment / maxFragment;

        if (float.IsNaN(percent)) {

            percent = 1;
        }

        onPercentChange.Invoke(percent);
    }
}
