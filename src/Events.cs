/*
 * Gives each one-argument UnityEvent (bool, int, float, string, Transform, GameObject, Sprite,
 * Mesh) its own concrete serializable class, so Unity can store it as a field and show it in the
 * inspector.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class BoolEvent : UnityEvent<bool> { }

[System.Serializable]
public class IntEvent : UnityEvent<int> { }

[System.Serializable]
public class FloatEvent : UnityEvent<float> { }

[System.Serializable]
public class StringEvent : UnityEvent<string> { }

[System.Serializable]
public class TransformEvent : UnityEvent<Transform> { }

[System.Serializable]
public class GameObjectEvent : UnityEvent<GameObject> { }

[System.Serializable]
public class SpriteEvent : UnityEvent<Sprite> { }

[System.Serializable]
public class MeshEvent : UnityEvent<Mesh> { }
