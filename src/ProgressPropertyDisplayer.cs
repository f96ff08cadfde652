/// <summary>
/// Base for components that react to Progress through a general ProgressDisplayer.
/// </summary>
public class ProgressPropertyDisplayer : PropertyDisplayer<Progress, ProgressEvent, ProgressDisplayer>
{
}
