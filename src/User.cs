/*
 * Stores user settings and fragments as a ScriptableObject asset saved as JSON in user.txt. Each
 * setter invokes OnValueChange and then saves; the volume setters do so only when the value
 * differs. Load reads the file into this asset and then notifies listeners. Mute flags and volumes
 * stay in step: muting zeroes the volume, unmuting sets 0.5, and a volume of zero or below mutes.
 */
using UnityEngine;
using static UnityEngine.Mathf;

using UnityEngine.Events;

[CreateAssetMenu]
public class User : ScriptableObject, IValueChangeNotifier, ISaveHandler
{



    [SerializeField] private bool muteMusic;

    [SerializeField] private bool muteSound;


    [SerializeField] private double time1;
    [SerializeField] private double time2;



    /// <summary>
    /// Private and not marked SerializeField, so it is left out of the asset and the JSON file.
    /// </summary>
    private UnityEvent onValueChange = new UnityEvent();
    public UnityEvent OnValueChange
    {
        get { return onValueChange; }
    }
    public void Save()
    {
        SaveUtils.SaveToJson<User>(this, "user.txt");
    }

    public void Load()
    {
        SaveUtils.LoadFromJson<User>(this, "user.txt");
        OnValueChange.Invoke();
    }

    /// <summary>
    /// Runs in the editor when inspector values change, so displayers redraw with the edited
    /// values.
    /// </summary>
    private void OnValidate()
    {
        OnValueChange.Invoke();
    }



    [Space(10)]
    [SerializeField]
    private int fragment = 100;
    public int Fragment
    {
        get { return fragment; }
        set
        {
            // Negative values become 0, e.g. setting -5 stores 0.
            if (value >= 0)
            {
                fragment = value;

            }
            else
            {
                fragment = 0;
            }
           
            // Notifies and saves even when the value is unchanged.
            onValueChange.Invoke();
            Save();
        }

        
    }



    public void AddFragment(int count)
    {
        // Abs makes the call always add: AddFragment(-3) adds 3.
        Fragment += Abs(count);
    }

    public void RemoveFragment(int count)
    {
        // With 10 fragments, RemoveFragment(15) removes 10, so the count never goes below 0; a
        // negative count removes nothing.
        Fragment -= Clamp(count, 0, Fragment);
    }



    [SerializeField, Range(0.0f, 1f)] private float volumeMusic = 0.5f;
    [SerializeField, Range(0.0f, 1f)] private float volumeSound = 0.5f;

    public bool MuteMusic
    {
        get { return muteMusic; }
        set 
        {
            if(value)
            {
                volumeMusic = 0.0f;
            }
            else
            {
                // Unmuting sets 0.5, not the volume that was in place before muting.
                volumeMusic = 0.5f;
            }
            muteMusic = value;
            onValueChange.Invoke();
            Save();
        }
    }

    public bool MuteSound
    {
        get { return muteSound; }
        set
        {
            if (value)
            {
                volumeSound = 0.0f;
            }
            else
            {
                volumeSound = 0.5f;
            }
            muteSound = value;
            onValueChange.Invoke();
            Save();
        }
    }

    public float VolumeMusic
    {
        get { return volumeMusic; }
        set
        {
            // Equal values return early, skipping the event and the save.
            if(volumeMusic != value)
            {
                // Mute is judged on the raw value before clamping, so -0.2 mutes and stores 0,
                // while 1.5 unmutes and stores 1.
                if (value <= 0)
                {
                    muteMusic = true;
                }
                else
                {
                    muteMusic = false;
                }
                volumeMusic = Clamp01(value);
                onValueChange.Invoke();
                Save();
            }
          
        }


    }

    public float VolumeSound
    {
        get { return volumeSound; }
        set
        {
            if (volumeSound != value)
            {
                if (value <= 0)
                {
                    muteSound = true;
                }
                else
                {
                    muteSound = false;
                }
                volumeSound = Clamp01(value);
                onValueChange.Invoke();
                Save();
            }

        }


    }


    public void SwitchMuteMusic()
    {
        MuteMusic = !MuteMusic;
    }

    public void SwitchMuteSound()
    {
        MuteSound = !MuteSound;
    }



    public double Time1
    {
        get { return time1; }
        set {
            time1 = value;
            onValueChange.Invoke();
            Save();
        }
    }

    public double Time2
    {
        get { return time2; }
        set
        {
            time2 = value;
            onValueChange.Invoke();
            Save();
        }
    }

}

[System.Serializable] public class UserEvent : UnityEvent<User> { }
