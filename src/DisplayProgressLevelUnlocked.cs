/*
 * Decides whether a level is unlocked from the completion of the level before it and fires the
 * matching events. It also reports the level's fragment completion as a fraction and can load the
 * level's scene.
 */
using UnityEngine;
using UnityEngine.Events;

public class DisplayProgressLevelUnlocked : ProgressPropertyDisplayer {

    [SerializeField]
    int id;
    [SerializeField]
    UnityEvent onLevelUnlocked = new UnityEvent();
    [SerializeField]
    UnityEvent onLevelNotUnlocked= new UnityEvent();
    [SerializeField]
    UnityEvent onLastLevelUnlocked = new UnityEvent();
    [Space(10)]
    [SerializeField]
    FloatEvent onPercentChange = new FloatEvent();

    public int Id {

        set {

            id = value;
        }
    }

    public override void Display(Progress item) {

        // Level 0 is always unlocked, and an unlocked level that is not yet completed also counts
        // as the last unlocked one.
        if(id == 0) {

            onLevelUnlocked.Invoke();

            if(item.IsCompleted(0) == false) {

                onLastLevelUnlocked.Invoke();
            }
        }else if (item.IsCompleted(id - 1)) {

            onLevelUnlocked.Invoke();

            if (item.IsCompleted(id) == false) {

                onLastLevelUnlocked.Invoke();
            }
        } else {

            onLevelNotUnlocked.Invoke();
        }

        int maxFragment = item.GetFragmentLenght(id);
        int currentFragment = 0;

        for (int i = 0; i < maxFragment; i++) {

            if (item.IsFragmentEarned(id, i)) {

                currentFragment++;
            }
        }

        // With no fragments the division is 0/0, which gives NaN and is reported as fully
        // complete.
        float percent = (float)currentFragment / maxFragment;

        if(float.IsNaN(percent)) {

            percent = 1;
        }

        onPercentChange.Invoke(percent);
    }

    public void LoadLevel() {

        // Scene names are "lvl " plus the id, so id 3 loads "lvl 3".
        GetComponentInParent<SceneLoader>().LoadAsync("lvl " + id);
    }
}
