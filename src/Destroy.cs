/*
 * Destroys the GameObject this component is attached to when DestroyGo is called.
 */
using UnityEngine;

public class Destroy : MonoBehaviour
{
    public void DestroyGo()
    {
        Destroy(gameObject);
    }
}
