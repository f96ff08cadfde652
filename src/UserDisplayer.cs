/*
 * Binds the generic displayer to User assets and UserEvent without adding behaviour.
 */
using UnityEngine;
using static UnityEngine.Mathf;
using UnityEngine.Events;

public class UserDisplayer : Displayer<User, UserEvent>
{


}
