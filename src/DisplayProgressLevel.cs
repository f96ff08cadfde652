/*
 * Relays a progress-level displayer's reset and completed events to UnityEvents configured in the
 * scene, and exposes methods that ask the displayer to complete or reset the level. Listeners are
 * added on enable and removed on disable, so a disabled object stops reacting.
 */
using UnityEngine;
using UnityEngine.Events;

public class DisplayProgressLevel : ProgressLevelPropertyDisplayer
{
    [SerializeField] private UnityEvent onLevelReset = new UnityEvent();

    [SerializeField] private UnityEvent onLevelCompleted = new UnityEvent();

    private void OnEnable()
    {
        AddListeners();
    }

    private void OnDisable()
    {
        RemoveListeners();
    }

    private void AddListeners()
    {
        Displayer.onLevelReset.AddListener(OnLevelReset);
        Displayer.onLevelCompleted.AddListener(OnLevelCompleted);
    }

    private void RemoveListeners()
    {
        Displayer.onLevelReset.RemoveListener(OnLevelReset);
        Displayer.onLevelCompleted.RemoveListener(OnLevelCompleted);

    }

    private void OnLevelReset()
    {
        onLevelReset.Invoke();
    }


    private void OnLevelCompleted()
    {
        onLevelCompleted.Invoke();
    }


    /// <summary>
    /// Public so UI events can trigger completion; the displayer decides what completion does.
    /// </summary>
    public void SetLevelCompleted()
    {
        Displayer.LevelCompleted();
    }

    public void ResetLevel()
    {
        Displayer.ResetLevel();
    }

}
