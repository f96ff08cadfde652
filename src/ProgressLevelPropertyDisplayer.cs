/// <summary>
/// Base for components that react to Progress through a per-level ProgressLevelDisplayer.
/// </summary>
public class ProgressLevelPropertyDisplayer : PropertyDisplayer<Progress, ProgressEvent, ProgressLevelDisplayer>
{
}
