/*
 * Lets UI events tell the user-level displayer that the level is completed.
 */
using UnityEngine;

public class DisplayUserLevel : UserLevelPropertyDisplayer
{
    public void SetLevelCompleted()
    {
        Displayer.LevelCompleted();
    }
}
