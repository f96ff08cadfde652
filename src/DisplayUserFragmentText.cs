/*
 * Shows the user's Fragment count as text on the required Text component, and logs each display.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class DisplayUserFragmentText : UserPropertyDisplayer
{
    public override void Display(User item)
    {
        GetComponent<Text>().text = item.Fragment.ToString();
        Debug.Log("Display item", this);
    }
}
