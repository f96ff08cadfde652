/*
 * Serializable UnityEvent type that carries a ProcessDirection, so handlers can be wired in the
 * inspector.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class ProcessDirectionEvent : UnityEvent<ProcessDirection> { }
