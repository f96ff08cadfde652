/*
 * Invokes one randomly chosen UnityEvent from a list, optionally at start. In sequence mode a flag
 * array marks events already fired, so every event fires once before any repeats, then the flags
 * are cleared.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class RandomEventTrigger : MonoBehaviour
{
    [SerializeField]
    [Space(10)]
    private bool executeAtStart;

    [SerializeField]
    [Space(10)]
    private bool randomSequence;

    [SerializeField]
    [Space(10)]
    private UnityEvent[] randomEvent;

    private bool[] sequence;

    void Start()
    {
        if(randomSequence)
        {
            sequence = new bool[randomEvent.Length];
            ResetSequence();
        }
        if (executeAtStart)
        {
            RandomNext();
        }
    }

    private void ResetSequence()
    {
        for(int i = 0; i < sequence.Length; i++)
        {
            sequence[i] = false;
        }
    }

    public void RandomNext()
    {
        // Integer Range excludes its maximum, so the index runs from 0 to Length minus 1.
        int rndIndex = UnityEngine.Random.Range(0, randomEvent.Length);

        if (randomSequence)
        {

            bool allTrue = true;
            for(int i = 0; i < sequence.Length; i++)
            {
                if(!sequence[i])
                {
                    allTrue = false;
                }
            }

            if(allTrue)
            {
                ResetSequence();
            }

            // Rerolls until an unfired index comes up; clearing a full set first guarantees one is
            // free.
            while(sequence[rndIndex])
            {
                rndIndex = UnityEngine.Random.Range(0, randomEvent.Length);
            }

            sequence[rndIndex] = true;
        }

        randomEvent[rndIndex].Invoke();
    }
}
