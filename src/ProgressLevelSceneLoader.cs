using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

/// <summary>
/// Reloads the active scene and raises onStartLoad when loading begins.
/// </summary>
public class ProgressLevelSceneLoader : ProgressLevelPropertyDisplayer
{
    private Coroutine coroutine;

    private string sceneName;

    public UnityEvent onStartLoad = new UnityEvent();

    private void Start()
    {
    }

    public void ReloadScene()
    {
        // The load starts on every call. Only the first call starts the waiting coroutine, so
        // onStartLoad fires once.
        AsyncOperation scene = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
        if (coroutine == null)
        {
            coroutine = StartCoroutine(Operation(scene));
        }
    }

    /// <summary>
    /// Raises onStartLoad, then waits frame by frame until the scene has loaded.
    /// </summary>
    private IEnumerator Operation(AsyncOperation operation)
    {
        onStartLoad.Invoke();
        while (!operation.isDone)
        {
            yield return null;
        }
        yield return operation;
    }
}
