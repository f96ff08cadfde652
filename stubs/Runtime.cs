// Stand-in for the Unity engine (not the engine): time, input, logs, the application, JSON, scenes and
// the attributes, written from the engine's documented behaviour.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02, the engine's default value; the engine also lets it be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        internal static int frameCount;
    }

    /// <summary>Buttons and the mouse come from the host (Host.Press, Host.Mouse).</summary>
    public static class Input
    {
        internal static readonly Dictionary<string, int> held = new Dictionary<string, int>();
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Any button name works here; the engine throws ArgumentException for a button that its
        /// input settings do not define.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => held.TryGetValue(buttonName, out int frame) && frame == Time.frameCount;
        public static bool GetButton(string buttonName) => held.ContainsKey(buttonName);
        public static bool GetMouseButtonDown(int button) => GetButtonDown("mouse " + button);
    }

    /// <summary>Prints the message, then the context object's name.</summary>
    public static class Debug
    {
        /// <summary>
        /// The engine prints only the message and keeps the context as a link to the object; here
        /// the context's name is added to the text instead.
        /// </summary>
        static string Line(object message, Object context) => context == null ? $"{message}" : $"{message} ({context.name})";
        public static void Log(object message, Object context = null) => Console.WriteLine(Line(message, context));
        public static void LogError(object message, Object context = null) => Console.Error.WriteLine("Error: " + Line(message, context));
    }

    public static class Application
    {
        internal static string dataPath;

        /// <summary>A folder of this program's own in the user's data, unless the host names another.</summary>
        public static string persistentDataPath => Directory.CreateDirectory(dataPath ?? Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Assembly.GetEntryAssembly().GetName().Name)).FullName;

        public static void Quit() => Engine.quitting = true;

        /// <summary>No browser here: the address is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
    }

    /// <summary>Public and [SerializeField] fields; a reference to an engine object is written as its
    /// instance id, which finds the object again only in the run that wrote it.</summary>
    public static class JsonUtility
    {
        class Reference : JsonConverter
        {
            public override bool CanConvert(Type objectType) => true;

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                writer.WriteStartObject();
                writer.WritePropertyName("instanceID");
                writer.WriteValue((value as Object)?.instanceID ?? 0);
                writer.WriteEndObject();
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) =>
                Object.FromInstanceID((int)Newtonsoft.Json.Linq.JObject.Load(reader)["instanceID"]);
        }

        class Fields : DefaultContractResolver
        {
            static readonly Reference reference = new Reference();

            protected override List<MemberInfo> GetSerializableMembers(Type type) => Serialized.Fields(type).Cast<MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization serialization)
            {
                var property = base.CreateProperty(member, serialization);
                var t = ((FieldInfo)member).FieldType;
                if (typeof(Object).IsAssignableFrom(t)) property.Converter = reference;
                else if (typeof(Object).IsAssignableFrom(t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : t))
                    property.ItemConverter = reference;
                property.Readable = property.Writable = true;
                return property;
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new Fields(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);
        /// <summary>Keeps what the JSON does not name.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite) => JsonConvert.PopulateObject(json, objectToOverwrite, settings);
    }

    /// <summary>One Sprite a file of the program's Resources/&lt;path&gt; folder, in name order.</summary>
    public static class Resources
    {
        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            // Only the file name is used: no content is loaded and every file counts whatever T
            // is, unlike the engine, which loads the assets and returns only those of type T.
            return !Directory.Exists(folder) ? new T[0] : Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }

    public sealed class AsyncOperation
    {
        internal string sceneName;
        internal SceneManagement.LoadSceneMode mode;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute(int minLines, int maxLines) { } }
    public sealed class CreateAssetMenuAttribute : Attribute { }
    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    /// <summary>AddComponent adds the required component first when it is missing.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type type) => this.type = type;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>Scene files are not written: a loaded scene starts empty.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var operation = new AsyncOperation { sceneName = sceneName, mode = mode };
            Engine.loads.Add(operation);
            return operation;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Listeners run in the order added; RemoveListener takes off every copy of one.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] internal List<Delegate> calls = new List<Delegate>();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.RemoveAll(c => c.Equals(call));
        public void Invoke() { foreach (UnityAction call in calls.ToList()) call(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.RemoveAll(c => c.Equals(call));
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToList()) call(arg0); }
    }
}
