/*
 * Polls a named Input Manager button every frame and raises UnityEvents from it.
 */
using UnityEngine;
using UnityEngine.Events;

[AddComponentMenu("Triggers/Input/Key button")]
public class KeyButtonTrigger : MonoBehaviour
{
    [Header("Setup the Input Button, use Edit/Project Setting/Input")]
    [SerializeField]
    string button;

    [Header("Events")]
    public UnityEvent onButtonDown = new UnityEvent();
    public UnityEvent onButtonPressed = new UnityEvent();

    public void OnEnable()
    {
    }

    void Update()
    {
        if (Input.GetButtonDown(button))
            onButtonDown.Invoke();

        // This check is separate from the down check, so on the first frame of a press both events
        // fire, onButtonDown first.
        if (Input.GetButton(button))
            onButtonPressed.Invoke();
    }
}
