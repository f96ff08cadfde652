/*
 * Turns a separate camera transform smoothly. While a Player-tagged collider is inside this
 * object's trigger it eases toward the target, otherwise toward this object's own position. The
 * trigger callbacks only set a flag that Update reads each frame.
 */
using UnityEngine;

public class ProcessCamera : MonoBehaviour {
    [SerializeField]
    private Transform camera;

    [SerializeField]
    private Transform target;

    [SerializeField]
    private Vector3 baseRotation;

    [SerializeField]
    private float playerSpeed;

    [SerializeField]
    private float baseSpeed;

    private bool isOnPlayer;

    public Transform Target { get { return target; } set { target = value; } }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            isOnPlayer = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isOnPlayer = false;
        }
    }

    private void Update()
    {
        if (isOnPlayer)
        {
            LookAt(target.position, playerSpeed);
        }
        else
        {
            LookAt(transform.position, baseSpeed);
        }
    }

    private void LookAt(Vector3 position, float speed)
    {
        Vector3 delta = position - camera.position;

        Quaternion rotation = Quaternion.LookRotation(delta);
        // The factor is deltaTime times speed, so each frame closes a share of the remaining
        // angle: speed 2 at 60 fps closes about 3%, slowing near the goal.
        camera.rotation = Quaternion.Slerp(
            camera.rotation, 
            rotation, 
            Time.deltaTime * speed);
    }
}
