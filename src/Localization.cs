using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The texts of one language, by key. Nothing of it is saved.
/// </summary>
[CreateAssetMenu]
public class Localization : ScriptableObject, IValueChangeNotifier, ISaveHandler
{
    [Serializable]
    public class LocalizedText
    {
        public string key;
        public string text;
    }

    [SerializeField] private List<LocalizedText> texts = null;

    private UnityEvent onValueChange = new UnityEvent();
    public UnityEvent OnValueChange => onValueChange;

    public void Save()
    {
    }

    public void Load()
    {
    }

    /// <summary>
    /// Lets inspector edits refresh listeners immediately in the editor.
    /// </summary>
    void OnValidate()
    {
        OnValueChange.Invoke();
    }

    /// <summary>
    /// An unknown key logs an error and is given back as it is.
    /// </summary>
    public string FindLocalizedText(string key)
    {
        LocalizedText localizedText = texts.Find(t => t.key == key);
        if (localizedText != null)
        {
            return localizedText.text;
        }

        Debug.LogError("Key " + key + " is not listed.", this);
        return key;
    }
}
