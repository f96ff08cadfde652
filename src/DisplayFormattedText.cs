/*
 * Writes an integer into the sibling Text component, passing it through a serialized format string
 * whose {0} slot receives the number.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class DisplayFormattedText : MonoBehaviour
{
    private Text text;
    [SerializeField]
    private string format = "{0}";

    private void Awake()
    {
        text = GetComponent<Text>();
    }


    public int intDisplay { set { Refresh(value.ToString()); } }
    void Refresh(string text)
    {
        // A null format falls back to showing the bare number.
        this.text.text = string.Format(format ?? "{0}", text);
    }
}
