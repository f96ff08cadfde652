/*
 * Gives each test a fresh world: the constructor resets the host to a new temporary saves folder
 * and captures the console, and Dispose removes that folder. Helpers assign named fields through
 * Host.Set before objects are activated, Frames steps the world, and On builds events that record
 * into log for assertions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

// The engine stand-in keeps one world: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets an empty world with saves in a temporary folder, and builds its scene as a scene
/// file does: objects get their fields before they wake.
/// </summary>
public abstract class Scene : IDisposable
{
    protected readonly List<string> log = new List<string>();
    protected readonly StringWriter output = new StringWriter(), errors = new StringWriter();
    readonly string saves = Path.Combine(Path.GetTempPath(), "scene-test-" + Guid.NewGuid());

    protected Scene()
    {
        Host.Reset(saves);
        // Invariant culture makes logged floats read like "music 0.5" whatever the machine's
        // locale.
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        // Console writes land in output and errors, which tests read back; xUnit builds a new
        // instance per test, so each test starts with empty writers.
        Console.SetOut(output);
        Console.SetError(errors);
    }

    public void Dispose()
    {
        // The folder may never have been created, hence the check.
        if (Directory.Exists(saves)) Directory.Delete(saves, true);
    }

    protected string Saved(string file) => File.ReadAllText(Path.Combine(saves, file));

    protected static T Asset<T>(params (string, object)[] fields) where T : ScriptableObject
    {
        var asset = ScriptableObject.CreateInstance<T>();
        foreach (var (field, value) in fields) Host.Set(asset, field, value);
        return asset;
    }

    /// <summary>
    /// Levels(2, 3) gives order [0, 1] and two levels with two and three unset fragment flags.
    /// </summary>
    protected static Progress Levels(params int[] fragments) => Asset<Progress>(("order", Enumerable.Range(0, fragments.Length).ToArray()),
        ("levels", fragments.Select(n => new Level { fragment = new bool[n] }).ToArray()));

    /// <summary>An inactive object: it wakes when activated.</summary>
    protected static GameObject Go(Component parent = null, string name = "go", bool rect = false)
    {
        var go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        // Deactivated before parenting and adding components, so nothing wakes until the caller
        // activates it.
        go.SetActive(false);
        go.transform.SetParent(parent?.transform);
        return go;
    }

    protected static T With<T>(GameObject go, params (string, object)[] fields) where T : Component
    {
        var component = go.AddComponent<T>();
        foreach (var (field, value) in fields) Host.Set(component, field, value);
        return component;
    }

    protected static T Add<T>(Component parent = null, params (string, object)[] fields) where T : Component
    {
        // The object is named after the component type and is activated only after its fields are
        // set.
        var component = With<T>(Go(parent, typeof(T).Name), fields);
        component.gameObject.SetActive(true);
        return component;
    }

    protected static void Frames(int count = 1, float deltaTime = 1 / 60f)
    {
        for (int i = 0; i < count; i++) Host.Frame(deltaTime);
    }

    protected UnityEvent On(string name)
    {
        var e = new UnityEvent();
        e.AddListener(() => log.Add(name));
        return e;
    }

    protected E On<E, T>(string name) where E : UnityEvent<T>, new()
    {
        var e = new E();
        e.AddListener(value => log.Add(name + " " + value));
        return e;
    }
}
