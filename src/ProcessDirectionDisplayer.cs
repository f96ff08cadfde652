/// <summary>
/// Displays the shared direction list and empties it when the scene starts.
/// </summary>
public class ProcessDirectionDisplayer : Displayer<ProcessDirection, ProcessDirectionEvent>
{
    void Start()
    {
        Item.Clear();
    }
}
