using UnityEngine.Events;

/// <summary>
/// An asset that tells its displayers when one of its values changes.
/// </summary>
public interface IValueChangeNotifier
{
    UnityEvent OnValueChange { get; }
}
