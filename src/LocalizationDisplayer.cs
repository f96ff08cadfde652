using UnityEngine.Events;
using System;

/// <summary>
/// A concrete non-generic subclass lets the inspector serialize a Localization-carrying event.
/// </summary>
[Serializable]
public class LocalizationEvent : UnityEvent<Localization>
{
}

public class LocalizationDisplayer : Displayer<Localization, LocalizationEvent>
{
}
