/*
 * Base for components that react to a ProcessDirection through its ProcessDirectionDisplayer.
 */
using UnityEngine;
public class ProcessDirectionPropertyDisplayer : PropertyDisplayer<ProcessDirection, ProcessDirectionEvent, ProcessDirectionDisplayer>
{
}
