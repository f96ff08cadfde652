/*
 * Writes a localized string into the attached Text through a format pattern, and lets the key
 * change at runtime; ExecuteInEditMode makes it also run in the editor.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
[ExecuteInEditMode]
public class DisplayLocalizedFormattedText : LocalizationPropertyDisplayer
{
    [SerializeField] private string key;
    [SerializeField] private string text = "YOUR TEXT {0}";

    public override void Display(Localization item)
    {
        if (key != null)
        {
            // The localized text fills the {0} slot, e.g. the pattern "YOUR TEXT {0}" with "Hi"
            // gives "YOUR TEXT Hi".
            GetComponent<Text>().text = string.Format(text, item.FindLocalizedText(key));
        }
        else
        {
            Debug.Log("Localisation key Unknowed", this);
        }
    }

    public void Key(string newKey)
    {
        key = newKey;
        // Redraws at once with the displayer's current item instead of waiting for the next
        // display event.
        Display(Displayer.Item);
    }
}
