using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// What the player owns: path reveals (vision), purchases, the rating and the player geometries.
/// </summary>
[CreateAssetMenu]
public class Inventory : ScriptableObject, IValueChangeNotifier, ISaveHandler
{
    [SerializeField] private int vision;
    [SerializeField] private bool unlimitedVision;
    [SerializeField] private bool noAds;
    [SerializeField] private bool rate;

    [Space(10)]
    [SerializeField] private bool[] geometryUnlocked;
    [SerializeField] private int geometrySelected;
    [SerializeField] private Mesh[] geometryMeshes;

    private UnityEvent onValueChange = new UnityEvent();
    public UnityEvent OnValueChange
    {
        get { return onValueChange; }
    }

    public void Save()
    {
        SaveUtils.SaveToJson<Inventory>(this, "inventory.txt");
    }

    public void Load()
    {
        // The meshes are set in the inspector, never saved by play, and a saved reference to one only
        // holds for the session that wrote it: the asset keeps its own.
        Mesh[] meshes = geometryMeshes;
        SaveUtils.LoadFromJson<Inventory>(this, "inventory.txt");
        geometryMeshes = meshes;
        OnValueChange.Invoke();
    }

    private void OnValidate()
    {
        OnValueChange.Invoke();
    }

    public int Vision
    {
        get { return vision; }
        set
        {
            vision = value;
            onValueChange.Invoke();
            Save();
        }
    }

    public bool UnlimitedVision => unlimitedVision;
    public bool NoAds => noAds;
    public bool Rate => rate;

    public bool IsGeometryUnlocked(int id)
    {
        if (geometryUnlocked.Length > id && id >= 0)
        {
            return geometryUnlocked[id];
        }

        Debug.LogError("Geometry " + id + " is not listed.");
        return false;
    }

    public bool IsGeometrySelected(int id)
    {
        if (geometryUnlocked.Length > id && id >= 0)
        {
            return geometrySelected == id;
        }

        Debug.LogError("Geometry " + id + " is not listed.");
        return false;
    }

    public Mesh GetCurrentGeometryMesh()
    {
        if (geometryMeshes.Length > geometrySelected && geometrySelected >= 0)
        {
            return geometryMeshes[geometrySelected];
        }

        Debug.LogError("Geometry " + geometrySelected + " is not listed.");
        return null;
    }
}
