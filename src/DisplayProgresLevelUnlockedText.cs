/*
 * Writes progress as text such as 4/5: the first incomplete level's 1-based number over the total
 * level count.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class DisplayProgresLevelUnlockedText : ProgressPropertyDisplayer
{

    public override void Display(Progress item)
    {
        GetComponent<Text>().text = item.GetLastUnlockedLevelId() + "/" + item.GetLevelsLenght();
    }
}
