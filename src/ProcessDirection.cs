/*
 * Holds an editable list of movement directions as a shared asset, along with a processing flag.
 * Each edit that changes the list raises OnValueChange so bound displayers redraw. Index edits
 * other than insert are silently ignored past the end of the list. Entries can be appended,
 * inserted, replaced, flipped to their opposite or removed, and Clear empties the list and resets
 * the flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[CreateAssetMenu()]
public class ProcessDirection : ScriptableObject, IValueChangeNotifier, ISaveHandler
{
    [SerializeField] private List<Direction> directions = null;
    [SerializeField] private bool isProcessing;

    private UnityEvent onValueChange = new UnityEvent();
    public UnityEvent OnValueChange => onValueChange;

    public void Save()
    {
    }

    public void Load()
    {
    }

    /// <summary>
    /// Inspector edits raise the change event so displayers refresh in the editor.
    /// </summary>
    void OnValidate()
    {
        OnValueChange.Invoke();
    }

    /// <summary>
    /// Takes an int so UnityEvents with an int argument can call it; the value is cast directly to
    /// Direction.
    /// </summary>
    public void AddDirection(int dir)
    {
        directions.Add((Direction)dir);
        OnValueChange.Invoke();
    }

    public void AddDirectionAtIndex(int id, Direction dir)
    {
        directions.Insert(id, dir);
        OnValueChange.Invoke();
    }

    /// <summary>
    /// Swaps forward with back and right with left; any other value stays as it is, though the
    /// change event still fires.
    /// </summary>
    public void ReverseDirectionAtIndex(int id)
    {
        if (id < directions.Count)
        {
            switch (directions[id])
            {
                case Direction.forward: directions[id] = Direction.back; break;
                case Direction.back: directions[id] = Direction.forward; break;
                case Direction.right: directions[id] = Direction.left; break;
                case Direction.left: directions[id] = Direction.right; break;
                default: break;
            }
            OnValueChange.Invoke();
        }
    }

    /// <summary>
    /// An index past the end is ignored and no change event is raised.
    /// </summary>
    public void ReplaceDirectionAtIndex(int id, Direction dir)
    {
        if (id < directions.Count)
        {
            directions[id] = dir;
            OnValueChange.Invoke();
        }
    }

    /// <summary>
    /// Flips the entry only when dir lies on the same axis as the stored direction, whichever of
    /// the two it is. A stored forward with dir back or forward becomes back, while dir left leaves
    /// it unchanged and raises nothing.
    /// </summary>
    public void OneWayDirectionAtIndex(int id, Direction dir)
    {
        if (id < directions.Count)
        {
            switch (directions[id])
            {
                case Direction.forward:
                    if (dir == Direction.forward || dir == Direction.back)
                    {
                        ReverseDirectionAtIndex(id);
                    }
                    break;
                case Direction.back:
                    if (dir == Direction.forward || dir == Direction.back)
                    {
                        ReverseDirectionAtIndex(id);
                    }
                    break;
                case Direction.right:
                    if (dir == Direction.right || dir == Direction.left)
                    {
                        ReverseDirectionAtIndex(id);
                    }
                    break;
                case Direction.left:
                    if (dir == Direction.right || dir == Direction.left)
                    {
                        ReverseDirectionAtIndex(id);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    public void RemoveDirectionAtIndex(int id)
    {
        if (id < directions.Count)
        {
            directions.RemoveAt(id);
            OnValueChange.Invoke();
        }
    }

    /// <summary>
    /// Setting the flag raises no change event.
    /// </summary>
    public bool IsProcessing { get => isProcessing; set => isProcessing = value; }

    public void Clear()
    {
        directions.Clear();
        IsProcessing = false;
        OnValueChange.Invoke();
    }

    public Direction GetDirection(int id)
    {
        return directions[id];
    }

    public int Count => directions.Count;
}
