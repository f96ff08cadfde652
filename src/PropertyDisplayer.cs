/*
 * Generic base for components that draw one part of a ScriptableObject item held by a Displayer.
 * Awake searches the parents for a displayer when none is assigned. OnEnable subscribes Display to
 * the displayer's onDisplay event and draws the current item at once, and OnDisable unsubscribes.
 */
using UnityEngine;
using static UnityEngine.Mathf;
using UnityEngine.Events;



public abstract class PropertyDisplayer<ITEM, EVENT,DISPLAYER> : MonoBehaviour
    where ITEM : ScriptableObject , IValueChangeNotifier, ISaveHandler
    where EVENT : UnityEvent<ITEM>
    where DISPLAYER : Displayer<ITEM, EVENT>
{

    [Header("If Displayer is null, find this one in Parent")]
    [Space(10)]
    [SerializeField]
    private DISPLAYER displayer;
    public DISPLAYER Displayer
    {
        get { return displayer; }
        private set 
        {
            displayer = value; 
        }
    }


    protected virtual void Awake()
    {
        // An inspector assignment wins; the parent search runs only when the field is empty.
        if(Displayer == null)
        {
            Displayer = GetComponentInParent<DISPLAYER>();
        }
    }
    
    protected virtual void OnEnable()
    {
        StartListening();
        // Drawing right away keeps the view current without waiting for the next onDisplay.
        Display(Displayer.Item);
    }
    
    void OnDisable()
    {
        StopListening();
    }


    private void StartListening()
    {
        if(Displayer != null)
        {
            Displayer.onDisplay.AddListener(Display);
        }
        else
        {
            Debug.LogError("Property displayer " + transform.name + " does not have displayer when start listening",transform); 
        }
    }
    private void StopListening()
    {
        if (Displayer != null)
        {
            Displayer.onDisplay.RemoveListener(Display);
        }
    }

    /// <summary>
    /// Empty by default; subclasses override it to draw their part of the item.
    /// </summary>
    public virtual void Display(ITEM item)
    {

    }

   
}
