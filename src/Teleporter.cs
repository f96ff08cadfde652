/*
 * Each frame, tints every child renderer's _TintColor with the chosen color while keeping the
 * material's own alpha; Teleport sends the player found at Awake to the target.
 */
using UnityEngine;

public class Teleporter : MonoBehaviour
{
    [SerializeField] Color color;
    [SerializeField] Transform target;
    ProcessPlayer player;
    void Update()
    {
        foreach (Renderer r in GetComponentsInChildren<Renderer>())
        {
            color.a = r.material.GetColor("_TintColor").a;
            r.material.SetColor("_TintColor", color);
        }
    }

    void Awake()
    {
        player = FindObjectOfType<ProcessPlayer>();
    }

    public void Teleport()
    {
        // Does nothing if no ProcessPlayer existed at Awake or no target is set.
        if (player != null && target != null)
            player.Teleport(target);
    }
}
