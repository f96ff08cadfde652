using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Walks the queued moves one unit each. A collider in the way explodes the player, a cell
/// without ground under it makes the player fall; either stops the walk.
/// </summary>
public class ProcessPlayer : MonoBehaviour
{
    [SerializeField] private ProcessDirection processDirection;
    [SerializeField] private float stepTime = 0.5f;

    public FloatEvent onStep = new FloatEvent();
    public UnityEvent onProcessStart = new UnityEvent();
    public UnityEvent onEndProcess = new UnityEvent();
    public UnityEvent onPlayerFall = new UnityEvent();
    public UnityEvent onPlayerExplode = new UnityEvent();
    public UnityEvent onPlayerTeleport = new UnityEvent();

    /// <summary>
    /// For the play button; does nothing while a walk runs.
    /// </summary>
    public void Process()
    {
        if (!processDirection.IsProcessing)
        {
            StartCoroutine(Walk());
        }
    }

    public void Teleport(Transform target)
    {
        transform.position = target.position;
        onPlayerTeleport.Invoke();
    }

    private static Vector3 ToVector(Direction direction)
    {
        switch (direction)
        {
            case Direction.forward: return Vector3.forward;
            case Direction.back: return Vector3.back;
            case Direction.right: return Vector3.right;
            default: return Vector3.left;
        }
    }

    private IEnumerator Walk()
    {
        processDirection.IsProcessing = true;
        onProcessStart.Invoke();

        for (int i = 0; i < processDirection.Count; i++)
        {
            Vector3 move = ToVector(processDirection.GetDirection(i));
            RaycastHit hit;

            if (Physics.Raycast(new Ray(transform.position, move), out hit, 1f))
            {
                Stop(onPlayerExplode);
                yield break;
            }

            Vector3 start = transform.position;
            for (float time = 0f; time < stepTime; time += Time.deltaTime)
            {
                transform.position = Vector3.Lerp(start, start + move, time / stepTime);
                yield return null;
            }
            transform.position = start + move;
            onStep.Invoke((i + 1) / (float)processDirection.Count);

            if (!Physics.Raycast(new Ray(transform.position, Vector3.down), out hit, 1f))
            {
                Stop(onPlayerFall);
                yield break;
            }
        }

        Stop(onEndProcess);
    }

    private void Stop(UnityEvent reason)
    {
        reason.Invoke();
        processDirection.IsProcessing = false;
    }
}
