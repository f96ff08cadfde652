/*
 * Keeps a working fragment count for the current level apart from the User asset, and writes it to
 * the asset only in LevelCompleted; Reset drops it by rereading the asset.
 */
using UnityEngine;
using static UnityEngine.Mathf;
using UnityEngine.Events;

public class UserLevelDisplayer : Displayer<User, UserEvent>
{
    private int fragment;

    [SerializeField]
    private IntEvent onFragmentChange = new IntEvent();

    /// <summary>
    /// Starts the local count from the asset, which Awake has loaded.
    /// </summary>
    void Start()
    {
        Display();
    }

    public override void Display()
    {
        fragment = Item.Fragment;
        onFragmentChange.Invoke(fragment);
    }

    public void LevelCompleted()
    {
        Item.Fragment = fragment;
    }
    public void Reset()
    {
        fragment = Item.Fragment;
        onFragmentChange.Invoke(fragment);
    }

    public void AddFragment(int value)
    {
        // Only the local count changes; the asset stays untouched until LevelCompleted.
        fragment += value;
        onFragmentChange.Invoke(fragment);
    }
}
