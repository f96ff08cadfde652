/*
 * Serializable pairing of a Date value with a UnityEvent, editable in the inspector.
 */
using UnityEngine;
using System;
using UnityEngine.Events;

[Serializable]
public class KeyDateTime
{
    public Date dateTime = default;
    public UnityEvent onDateTime = new UnityEvent();
}
