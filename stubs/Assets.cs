// Stand-in for the Unity engine (not the engine): meshes, materials, renderers, sound and sprites, and
// the UI components. Nothing is drawn or played: each keeps the values the scripts set and read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Mesh : Object
    {
        Vector3[] points = new Vector3[0];

        /// <summary>A copy each way, as the engine's are.</summary>
        public Vector3[] vertices
        {
            get => (Vector3[])points.Clone();
            set { points = (Vector3[])value.Clone(); RecalculateBounds(); }
        }
        public int vertexCount => points.Length;
        public Bounds bounds { get; private set; }

        public void RecalculateBounds()
        {
            if (points.Length == 0) { bounds = default; return; }
            var min = new Vector3(points.Min(p => p.x), points.Min(p => p.y), points.Min(p => p.z));
            var max = new Vector3(points.Max(p => p.x), points.Max(p => p.y), points.Max(p => p.z));
            bounds = new Bounds((min + max) / 2, max - min);
        }

        /// <summary>No normals, no GPU: nothing to do.</summary>
        public void MarkDynamic() { }
        public void RecalculateNormals() { }
        public void UploadMeshData(bool markNoLongerReadable) { }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        bool own;

        /// <summary>The object's own copy, made on first use; the shared mesh is left unchanged.</summary>
        public Mesh mesh
        {
            get
            {
                if (!own)
                {
                    sharedMesh = new Mesh { name = sharedMesh?.name + " Instance", vertices = sharedMesh?.vertices ?? new Vector3[0] };
                    own = true;
                }
                return sharedMesh;
            }
        }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        internal Material() { }
        public Material(Material source)
        {
            name = source.name;
            mainTextureOffset = source.mainTextureOffset;
            colors = new Dictionary<string, Color>(source.colors);
        }

        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : default;
        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material { name = "Default-Material" };
        bool own;

        /// <summary>The object's own copy, made on first use; the shared material is left unchanged.</summary>
        public Material material
        {
            get
            {
                if (!own)
                {
                    sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
                    own = true;
                }
                return sharedMaterial;
            }
        }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public int positionCount { get => positions.Length; set => System.Array.Resize(ref positions, value); }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class AudioClip : Object { }

    /// <summary>No sound device: PlayOneShot plays nothing.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Sprite : Object { }
    public class Texture2D : Object { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        /// <summary>Sprites carry no size here: nothing to resize.</summary>
        public void SetNativeSize() { }
    }

    public class ScrollRect : MonoBehaviour
    {
        public float verticalNormalizedPosition;
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
    }
}
