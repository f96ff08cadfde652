/*
 * Property-displayer base bound to UserDisplayer for components that show User values.
 */
using UnityEngine;
using static UnityEngine.Mathf;
using UnityEngine.Events;

public class UserPropertyDisplayer : PropertyDisplayer<User, UserEvent, UserDisplayer>
{

}
