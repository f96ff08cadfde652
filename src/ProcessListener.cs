/*
 * Relays the events of a ProcessPlayer found in the scene to this object's own inspector-assigned
 * UnityEvents, so scene objects can react to process steps, start and end, and to the player
 * falling, exploding or teleporting, without referencing the player. Awake runs before OnEnable,
 * so the player is known when listeners are added. Listeners are added on enable and removed on
 * disable, so a disabled relay forwards nothing and re-enabling never subscribes twice.
 */
using UnityEngine;
using UnityEngine.Events;

public class ProcessListener : MonoBehaviour
{
    [SerializeField]
    private ProcessPlayer player;

    [SerializeField]
    [Space(20)]
    private FloatEvent onStep = new FloatEvent();

    [SerializeField]
    private UnityEvent onProcessStart = new UnityEvent();

    [SerializeField]
    private UnityEvent onEndProcess = new UnityEvent();

    [SerializeField]
    private UnityEvent onPlayerFall = new UnityEvent();

    [SerializeField]
    private UnityEvent onPlayerExplode = new UnityEvent();

    [SerializeField]
    private UnityEvent onPlayerTeleport = new UnityEvent();

    private void Awake()
    {
        // Replaces any player set in the inspector; if the scene has none, player stays null and
        // nothing is forwarded.
        player = FindObjectOfType<ProcessPlayer>();
    }

    private void OnEnable()
    {
        AddListeners();
    }

    private void OnDisable()
    {
        RemoveListeners();
    }

    private void AddListeners()
    {
        if (player != null)
        {
            player.onStep.AddListener(OnStep);
            player.onProcessStart.AddListener(OnProcessStart);
            player.onEndProcess.AddListener(OnEndProcess);
            player.onPlayerFall.AddListener(OnPlayerFall);
            player.onPlayerExplode.AddListener(OnPlayerExplode);
            player.onPlayerTeleport.AddListener(OnPlayerTeleport);
        }
    }

    private void RemoveListeners()
    {
        if (player != null)
        {
            player.onStep.RemoveListener(OnStep);
            player.onProcessStart.RemoveListener(OnProcessStart);
            player.onEndProcess.RemoveListener(OnEndProcess);
            player.onPlayerFall.RemoveListener(OnPlayerFall);
            player.onPlayerExplode.RemoveListener(OnPlayerExplode);
            player.onPlayerTeleport.RemoveListener(OnPlayerTeleport);
        }
    }

    /// <summary>
    /// The progress value is passed through unchanged.
    /// </summary>
    private void OnStep(float progress)
    {
        onStep.Invoke(progress);
    }

    private void OnProcessStart()
    {
        onProcessStart.Invoke();
    }

    private void OnEndProcess()
    {
        onEndProcess.Invoke();
    }

    private void OnPlayerFall()
    {
        onPlayerFall.Invoke();
    }

    private void OnPlayerExplode()
    {
        onPlayerExplode.Invoke();
    }

    private void OnPlayerTeleport()
    {
        onPlayerTeleport.Invoke();
    }
}
