// Stand-in for the Unity engine (not the engine): Object, GameObject, Component, Transform and the
// behaviours, written from what the scripts call and the engine's documented behaviour.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        static readonly List<WeakReference<Object>> instances = new List<WeakReference<Object>>();
        /// <summary>Holds for this run only, as the engine's instance ids do; 0 is none.</summary>
        internal readonly int instanceID;

        public Object()
        {
            instances.Add(new WeakReference<Object>(this));
            instanceID = instances.Count;
        }

        /// <summary>A destroyed object comes back as it is, equal to null.</summary>
        internal static Object FromInstanceID(int id) => id > 0 && id <= instances.Count && instances[id - 1].TryGetTarget(out var o) ? o : null;

        public virtual string name { get; set; } = "";

        static Object Alive(Object o) => o is null || o.destroyed ? null : o;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Alive(a), Alive(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// Reference equality here; the engine's Equals compares as == does, so there a destroyed
        /// object equals null through Equals too.
        /// </summary>
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.toDestroy.Add(obj);

        /// <summary>Works on a root object, which then survives a Single scene load.</summary>
        public static void DontDestroyOnLoad(Object target) =>
            ((target as GameObject) ?? ((Component)target).gameObject).scene = Engine.DontDestroy;

        /// <summary>Copies the whole tree with each component's serialized fields; references into the tree
        /// point at the copies, and the copy wakes as a new object does.</summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays = false) where T : Object
        {
            var source = (original as GameObject) ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Clone(source.transform, map);
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
                Serialized.Copy(pair.Key, pair.Value, map);
            if (worldPositionStays)
            {
                copy.localPosition = source.transform.position;
                copy.localRotation = source.transform.rotation;
            }
            copy.gameObject.scene = Engine.activeScene;
            copy.SetParent(parent, worldPositionStays);
            return (T)map[original];
        }

        static Transform Clone(Transform source, Dictionary<Object, Object> map)
        {
            var go = GameObject.Asset(source.name, source is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.activeSelf = source.gameObject.activeSelf;
            go.tag = source.gameObject.tag;
            map[source.gameObject] = go;
            map[source] = go.transform;
            foreach (var c in source.gameObject.components.Where(c => !(c is Transform)))
                map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (var child in source.children)
                Clone(child, map).SetParent(go.transform, false);
            return go.transform;
        }

        public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>The scene of a root object; null for a prefab asset.</summary>
        internal string scene;
        internal bool live;

        /// <summary>
        /// Any string is accepted here; the engine throws when a tag is set that the project does
        /// not define.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.objects.Add(this);
            scene = Engine.activeScene;
            if (Engine.building != null)
            {
                scene = null;
                Engine.building.Add(this);
            }
            foreach (var type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        /// <summary>An object kept out of every scene, as a prefab asset is.</summary>
        internal static GameObject Asset(string name, params Type[] components)
        {
            var go = new GameObject(name, components) { scene = null };
            Engine.building?.Remove(go);
            return go;
        }

        public bool activeInHierarchy => !destroyed && activeSelf &&
            (transform.parent == null ? scene != null : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Refresh();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(required.type.IsInstanceOfType))
                    AddComponent(required.type);
            var component = Attach((Component)Activator.CreateInstance(type));
            Serialized.Fill(component, 0);
            if (live && component is MonoBehaviour behaviour)
                behaviour.Wake();
            return component;
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                Engine.behaviours.Add(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Runs Awake/OnEnable or OnDisable where activeInHierarchy changed, over the tree.</summary>
        internal void Refresh()
        {
            bool now = activeInHierarchy;
            if (now != live)
            {
                live = now;
                foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                    if (now) behaviour.Wake(); else behaviour.Sleep();
            }
            foreach (var child in transform.children.ToList())
                child.gameObject.Refresh();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Each parent is searched whether active or not; the engine's default overload skips
        /// inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found)
                    return found;
            return default;
        }

        /// <summary>Active objects only, this one included.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            void Walk(Transform t)
            {
                if (!t.gameObject.activeInHierarchy) return;
                found.AddRange(t.gameObject.components.OfType<T>());
                foreach (var child in t.children) Walk(child);
            }
            Walk(transform);
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enabledNow, started;

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
            }
            if (gameObject.live && !enabledNow)
            {
                enabledNow = true;
                Engine.Call(this, "OnEnable");
            }
        }

        internal void Sleep()
        {
            if (!enabledNow) return;
            enabledNow = false;
            Engine.coroutines.Where(c => c.owner == this).ToList().ForEach(c => c.done = true);
            Engine.Call(this, "OnDisable");
        }

        /// <summary>Runs to the first yield at once; ends with the object's deactivation or destruction.</summary>
        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!", this);
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) => routine.done = true;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var asset = Activator.CreateInstance<T>();
            Serialized.Fill(asset, 0);
            Engine.Call(asset, "Awake");
            Engine.Call(asset, "OnEnable");
            return asset;
        }
    }

    /// <summary>Local position, rotation and scale under the parent; rotation is left out of the scale.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value, true); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Matches a direct child's name only; the engine's Find also follows a path such as "a/b"
        /// down the tree.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

        /// <summary>
        /// A plain product of local scales with rotation ignored; the engine's lossyScale accounts
        /// for rotated parents, so under a rotated, unevenly scaled parent the two differ.
        /// </summary>
        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Vector3.Scale(Quaternion.Inverse(parent.rotation) * (value - parent.position), Inverse(parent.lossyScale));
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        static Vector3 Inverse(Vector3 v) => new Vector3(1 / v.x, 1 / v.y, 1 / v.z);

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 worldPosition = position, worldScale = lossyScale;
            Quaternion worldRotation = rotation;
            if (parentTransform != null)
            {
                var root = parentTransform;
                while (root.parent != null) root = root.parent;
                gameObject.scene = root.gameObject.scene;
                parentTransform.children.Remove(this);
            }
            parentTransform = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                localScale = parent == null ? worldScale : Vector3.Scale(worldScale, Inverse(parent.lossyScale));
            }
            gameObject.Refresh();
        }
    }

    /// <summary>Its rect is its size, from the bottom-left corner.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// Origin fixed at 0,0 and size taken from sizeDelta alone; in the engine the rect's
        /// position follows the pivot (with the default centre pivot x is -width/2) and its size
        /// also depends on the anchors.
        /// </summary>
        public Rect rect => new Rect(0, 0, sizeDelta.x, sizeDelta.y);
    }
}
