/// <summary>
/// Displays the shared Progress asset with no extra behavior of its own.
/// </summary>
public class ProgressDisplayer : Displayer<Progress, ProgressEvent>
{
}
