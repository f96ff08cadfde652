/// <summary>
/// A move of the player; ProcessDirection.AddDirection takes its int value.
/// </summary>
public enum Direction
{
    forward,
    back,
    right,
    left
}
