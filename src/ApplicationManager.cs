/*
 * Wraps Application.Quit in a public instance method that events can call.
 */
using UnityEngine;

public class ApplicationManager : MonoBehaviour
{
    public void Quit()
    {
        Application.Quit();
    }
}
