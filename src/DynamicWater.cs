using UnityEngine;


public class DynamicWater : MonoBehaviour
{
    private Mesh mesh;
    // Height for the noise wave function
    public float height = 0.05f;
    public float scale = 1500f;

    // Surf direction
    public Vector2 speed;
    public Vector2 offset;

    // Collider to interact with the ship
    public bool allowCollision;
    private MeshCollider meshCollider;

    private Vector3[] vertices;
    private Texture2D noiseTexture;
    private Vector3[] startVertices;

    void Start()
    {
        // The mesh property gives this object its own mesh instance, so the shared asset is left
        // unchanged.
        mesh = GetComponent<MeshFilter>().mesh;
        meshCollider = GetComponent<MeshCollider>();
        mesh.MarkDynamic();
        vertices = mesh.vertices;
        // Kept separate to remember the original heights. Only vertices starting above 0 are
        // animated.
        startVertices = mesh.vertices;
    }

    void Update()
    {
        // Apply height to each vertex
        for (int i = 0, vertexCount = mesh.vertexCount; i < vertexCount; ++i)
        {
            if (startVertices[i].y > 0f) // Better water sea lvl
            {
                float currentTime = Time.time;
                // Sampled at vertex x and z times scale, shifted by time times speed so the
                // pattern drifts.
                float y = height * Mathf.PerlinNoise(
                    offset.x - currentTime * speed.x + vertices[i].x * scale,
                    offset.y - currentTime * speed.y + vertices[i].z * scale);
                vertices[i].y = Mathf.Clamp(y, 0f, 1f);
            }
        }
        mesh.vertices = vertices;

        // Update the mesh normals for lighting
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
        // Passing false keeps a CPU copy, so the vertices can be written again next frame.
        mesh.UploadMeshData(false);

        // If you disable allowCollision when you're not using it, the mesh collider cost is removed
        if (allowCollision && meshCollider != null)
        {
            // Reassigning the mesh makes the collider follow the updated vertices.
            meshCollider.sharedMesh = mesh;
        }

    }
}
