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
        // Only the first call starts the load and the waiting coroutine, so the scene loads once
        // and onStartLoad fires once.
        if (coroutine == null)
        {
            AsyncOperation scene = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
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
