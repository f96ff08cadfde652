using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Tracks one level's fragments locally and writes them to progress only on completion.
/// </summary>
public class ProgressLevelDisplayer : Displayer<Progress, ProgressEvent>
{
    [SerializeField] private int id;
    private bool[] fragment = null;

    [HideInInspector] public UnityEvent onLevelReset = new UnityEvent();
    [HideInInspector] public UnityEvent onLevelCompleted = new UnityEvent();

    void Start()
    {
        InitFragment();
    }

    /// <summary>
    /// Copies the saved fragment flags for this level, so fragments earned and then reset are not
    /// kept.
    /// </summary>
    void InitFragment()
    {
        int n = Item.GetFragmentLenght(id);
        fragment = new bool[n];
        for (int i = 0; i < n; i++)
        {
            fragment[i] = Item.IsFragmentEarned(id, i);
        }
    }

    /// <summary>
    /// Reset le niveau actuel en remettant
    /// les fragments acquis dans ce niveau à false
    /// et en invoquant les événements onLevelReset
    /// </summary>
    public void ResetLevel()
    {
        InitFragment();
        onLevelReset.Invoke();
    }

    /// <summary>
    /// Marque le fragment donnée en paramètre comme étant acquis
    /// </summary>
    /// <param name="idFragment">Le fragment à marquer comme acquis</param>
    public void SetFragmentEarned(int idFragment)
    {
        // Changes only the local copy; nothing is saved until LevelCompleted.
        fragment[idFragment] = true;
    }

    /// <summary>
    /// Sauvegarde les informations liées au niveau et
    /// invoque les événements onLevelCompleted
    /// </summary>
    public void LevelCompleted()
    {
        // Listeners run before the fragments and completion are stored, so they still see the old
        // saved progress.
        onLevelCompleted.Invoke();
        Item.SetFragments(id, fragment);
        Item.SetLevelCompleted(id);
    }

    /// <summary>
    /// Get the id of the level
    /// </summary>
    public int Id => id;
}
