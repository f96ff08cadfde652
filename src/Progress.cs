using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class ProgressEvent : UnityEvent<Progress> { }

/// <summary>
/// Per-level saved state: completion flag and one flag per fragment.
/// </summary>
[System.Serializable]
public class Level
{
    public bool isCompleted = false;
    public bool[] fragment = null;
}
