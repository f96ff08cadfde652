/*
 * Opens the configured URL through the platform's default handler when Open is called.
 */
using UnityEngine;

public class OpenUrl : MonoBehaviour
{
    [SerializeField]
    private string url = "https://www.google.fr";

    public void Open()
    {
        Application.OpenURL(url);
    }
}
