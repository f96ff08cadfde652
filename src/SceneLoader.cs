/*
 * Starts an asynchronous Unity scene load, optionally on Start, and reports it through events from
 * one coroutine. Each entry point starts a load only while no coroutine has been stored, and
 * nothing clears that field, so a component loads at most once. After the delay, the coroutine
 * raises onStartLoad, reports progress each frame below 0.9, then raises onSceneLoaded.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    [SerializeField] private bool executeAtStart = false;
    [Space(10)]
    [SerializeField] private float delay = 0f;

    [SerializeField] private bool activation = false;

    [Space(10)]
    [SerializeField] private LoadSceneMode loadSceneMode = LoadSceneMode.Single;

    [SerializeField] private string sceneName;

    [Space(10)]
    public UnityEvent onStartLoad = new UnityEvent();

    public FloatEvent onProgress = new FloatEvent();
    public UnityEvent onSceneLoaded = new UnityEvent();

    private Coroutine coroutine;
    private AsyncOperation asyncOperation;

    private void Start()
    {
        // Start loads the serialized sceneName through the overload that takes a name.
        if (executeAtStart)
            LoadAsync(sceneName);
    }

    public string SceneName { private get => sceneName; set => sceneName = value; }

    public void LoadAsync()
    {
        if (coroutine == null)
        {
            asyncOperation = SceneManager.LoadSceneAsync(SceneName, loadSceneMode);
            coroutine = StartCoroutine(Operation());
        }
    }

    public void LoadAsync(string sceneName)
    {
        if (coroutine == null)
        {
            asyncOperation = SceneManager.LoadSceneAsync(sceneName, loadSceneMode);
            coroutine = StartCoroutine(Operation());
        }
    }

    public void ReloadScene()
    {
        if (coroutine == null)
        {
            asyncOperation = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name, loadSceneMode);
            coroutine = StartCoroutine(Operation());
        }
    }

    public void ActivateScene()
    {
        // With activation off, the scene activates on its own and this call has no effect.
        if (activation)
            asyncOperation.allowSceneActivation = true;
    }

    private IEnumerator Operation()
    {
        // While activation is held, the scene appears only after ActivateScene; it is held at once,
        // since the load has already started and may finish during the delay.
        if (activation)
            asyncOperation.allowSceneActivation = false;

        yield return new WaitForSeconds(delay);
        onStartLoad.Invoke();

        // Unity holds progress at 0.9 while activation is withheld, so the loop stops there and
        // does not wait for 1. For example, 0.45 is reported, but 0.9 is not.
        while (asyncOperation.progress < 0.9f)
        {
            onProgress.Invoke(asyncOperation.progress);
            yield return null;
        }

        onSceneLoaded.Invoke();

        yield return asyncOperation;
    }
}
