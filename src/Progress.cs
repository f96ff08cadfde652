/*
 * Keeps per-level completion and fragment flags in a shared asset, saved as JSON to progress.txt
 * through SaveUtils. Inspector checkboxes act as one-shot editor commands, while runtime calls
 * mark levels completed, record fragments and answer queries. Load merges the file into the
 * asset's levels, and most changes raise OnValueChange. The query methods log invalid level ids
 * and return fallback values.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class ProgressEvent : UnityEvent<Progress> { }

[System.Serializable]
public class Level
{
    public bool isCompleted = false;
    public bool[] fragment = null;
}

[CreateAssetMenu]
public class Progress : ScriptableObject, IValueChangeNotifier, ISaveHandler {
    [SerializeField]
    bool save;
    [SerializeField]
    bool reset;
    [SerializeField]
    bool allCompleted;
    [SerializeField]
    bool reorder;
    [Space(10)]
    [SerializeField]
    int[] order;
    [Space(10)]
    [SerializeField]
    Level[] levels;

    UnityEvent onValueChange = new UnityEvent();

    public UnityEvent OnValueChange {

        get {

            return onValueChange;
        }
    }

    /// <summary>
    /// Each set checkbox runs its action once and is then cleared, in this order: save, reset,
    /// complete all, reorder. Reorder rewrites order as 0,1,2,... and does not save.
    /// </summary>
    private void OnValidate() {

        if (save) {

            Save();
            save = false;
        }

        if (reset) {

            for (int id = 0; id < levels.Length; id++) {

                levels[id].isCompleted = false;

                for (int j = 0; j < levels[id].fragment.Length; j++) {

                    levels[id].fragment[j] = false;
                }
            }

            Save();
            reset = false;
        }

        if (allCompleted) {

            for (int id = 0; id < levels.Length; id++) {

                levels[id].isCompleted = true;
            }

            Save();
            allCompleted = false;
        }

        if (reorder) {

            for (int i = 0; i < order.Length; i++) {

                order[i] = i;
            }

            reorder = false;
        }

        OnValueChange.Invoke();
    }

    public void Save() {

        SaveUtils.SaveArrayToJson(levels, "progress.txt");
    }

    /// <summary>
    /// Completion is only ever raised from the file, never cleared. A fragment array of equal
    /// length is taken from the file. Otherwise the overlapping prefix is copied and the rest set
    /// false: an asset size of 3 with file [true,false] gives [true,false,false].
    /// </summary>
    public void Load() {

        var fileLevels = SaveUtils.LoadArrayFromJson(levels, "progress.txt");

        for (int i = 0; i < levels.Length; i++) {

            if (fileLevels[i].isCompleted) {

                levels[i].isCompleted = true;
            }

            if (levels[i].fragment.Length == fileLevels[i].fragment.Length) {

                levels[i].fragment = fileLevels[i].fragment;
            }else {

                for (int j = 0; j < levels[i].fragment.Length; j++) {

                    if(j < fileLevels[i].fragment.Length) {

                        levels[i].fragment[j] = fileLevels[i].fragment[j];
                    }else {

                        levels[i].fragment[j] = false;
                    }
                }
            }
        }

        OnValueChange.Invoke();
    }

    public int[] Order {

        get {

            return order;
        }
    }

    public bool IsCompleted(int id) {

        if (levels.Length > id && id >= 0) {

            return levels[id].isCompleted;
        } else {

            Debug.LogError("Level " + id + " is not listed.");
            return false;
        }
    }

    public void SetLevelCompleted(int id) {

        if (levels.Length > id && id >= 0) {

            levels[id].isCompleted = true;
            OnValueChange.Invoke();
            Save();
        } else {

            Debug.LogError("Level " + id + " is not listed.");
        }
    }

    /// <summary>
    /// Out-of-range ids return true after logging, so a bad query counts as already earned.
    /// </summary>
    public bool IsFragmentEarned(int id, int idFragment) {

        if (levels.Length > id && id >= 0) {

            if (levels[id].fragment.Length > idFragment) {

                return levels[id].fragment[idFragment];
            }else {

                Debug.LogError("Level " + id + " does not contain fragment number " + (idFragment + 1));
                return true;
            }
        } else {

            Debug.LogError("Level " + id + " is not listed.");
            return true;
        }
    }

    public int GetFragmentLenght(int id) {

        if (levels.Length > id && id >= 0) {

            return levels[id].fragment.Length;
        } else {

            Debug.LogError("Level " + id + " is not listed.");
            return 0;
        }
    }

    public int GetLevelsLenght() {

        return levels.Length;
    }

    /// <summary>
    /// Returns the 1-based number of the first incomplete level, or the level count when all are
    /// done. With 5 levels and the first 3 completed, it returns 4.
    /// </summary>
    public int GetLastUnlockedLevelId() {

        for (int i = 0; i < levels.Length; i++) {

            if (levels[i].isCompleted == false) {

                return i + 1;
            }
        }

        return levels.Length;
    }

    /// <summary>
    /// Copies the flags without saving; ProgressLevelDisplayer.LevelCompleted relies on
    /// SetLevelCompleted's save right after.
    /// </summary>
    public void SetFragments(int id, bool[] fragment) {

        for(int i = 0; i < fragment.Length; i ++) {

            levels[id].fragment[i] = fragment[i];
        }

        OnValueChange.Invoke();
    }

    /// <summary>
    /// Replaces the flags with a new all-false array of the given size, then saves; the id is
    /// clamped, so 10 with 5 levels targets index 4.
    /// </summary>
    public void FragmentCount(int id, int fragmentCount) {

        levels[Mathf.Clamp(id, 0, levels.Length - 1)].fragment = new bool[fragmentCount];
        Save();
    }

    /// <summary>
    /// Ranges from 1/count when nothing is complete up to 1 when all are; 4 of 5 gives 0.8.
    /// </summary>
    public float GetNormalizedProgression() {

        return (float)GetLastUnlockedLevelId() / levels.Length;
    }
}
