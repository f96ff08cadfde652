/*
 * Fires its own onLevelReset whenever the displayer's onLevelReset fires, listening only while the
 * component is enabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class DisplayProgressLevelReset : ProgressLevelPropertyDisplayer
{
    [SerializeField] private UnityEvent onLevelReset = new UnityEvent();

    private void OnEnable()
    {
        Displayer.onLevelReset.AddListener(ResetLevel);
    }
    private void OnDisable()
    {
        Displayer.onLevelReset.RemoveListener(ResetLevel);
    }

    private void ResetLevel()
    {
        Debug.Log("rest");
        onLevelReset.Invoke();
    }
}
