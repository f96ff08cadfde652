/*
 * Property-displayer base whose displayer is a UserLevelDisplayer, for components driven by level
 * progress.
 */
using UnityEngine;
using static UnityEngine.Mathf;
using UnityEngine.Events;

public class UserLevelPropertyDisplayer : PropertyDisplayer<User, UserEvent, UserLevelDisplayer>
{

}
