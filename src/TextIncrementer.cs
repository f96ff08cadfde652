/*
 * Types textContent into the sibling Text one character per step in a coroutine, drawing the
 * newest character in lastCharColor and playing the sound at each step. Rich-text tags are copied
 * whole into the growing string instead of being typed, and the matching closing tag is added
 * after the partial text so each shown string stays well formed. Increment stops any running pass
 * and starts again from empty. At the end it shows the plain built string and fires
 * onEndIncrement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(Text))]
public class TextIncrementer : MonoBehaviour
{
    [SerializeField] bool executeAtStart;
    [SerializeField] float charTime;
    [SerializeField] float spaceTime;
    [SerializeField, TextArea(3, 10)] string textContent;
    [SerializeField] Color lastCharColor;
    [SerializeField] AudioSource sound;
    [SerializeField] UnityEvent onEndIncrement = new UnityEvent();
    Text text;
    string increment;
    Coroutine cincrement;

    void Start()
    {
        text = GetComponent<Text>();
        if (executeAtStart)
            Increment();
    }

    public string Text { set { textContent = value; } }

    public void Increment()
    {
        // Stopping the old pass keeps two coroutines from appending to increment at once.
        if (cincrement != null)
            StopCoroutine(cincrement);

        increment = string.Empty;
        cincrement = StartCoroutine(CIncrement());
    }

    public void Increment(string text)
    {
        Text = text;
        Increment();
    }

    IEnumerator CIncrement()
    {
        char[] textArray = textContent.ToCharArray();
        string format = string.Empty, endFormat = string.Empty;

        for (int i = 0; i < textContent.Length; i++)
        {
            if (textArray[i] == '<' && textArray[i + 1] != '/')
            {
                format = endFormat = string.Empty;

                // Copies the opening tag, plus any tags right after it, through its '>', leaving i
                // on the first character after them.
                while (textArray[i - ((i > 0) ? 1 : 0)] != '>' || textArray[i] == '<')
                    format += textArray[i++];

                increment += format;

                int j = i;

                // Finds the next '<' after the text and copies that tag into endFormat, so each
                // partial string closes it.
                while (textArray[j] != '<')
                    j++;

                while (textArray[j - ((j + 1 < textArray.Length) ? 1 : 0)] != '>' || textArray[j] == '<')
                    endFormat += textArray[j++];

                // At the last index the loop tests textArray[j] itself and stops before copying
                // the final '>', so it is added here.
                if (j == textArray.Length - 1)
                    endFormat += '>';
            }

            else if (textArray[i] == '<' && textArray[i + 1] == '/')
            {
                while (textArray[i - ((i + 1 < textArray.Length) ? 1 : 0)] != '>' || textArray[i] == '<')
                    i++;

                if (i == textArray.Length - 1)
                    textArray[i] = ' ';

                increment += endFormat;

                endFormat = string.Empty;
            }

            if (sound != null)
                sound.PlayOneShot(sound.clip);

            if (textArray[i] == '\n')
            {
                // Splits the pause: it waits charTime, shows the text without the newline, then
                // waits the rest, e.g. 0.05 and 0.3 give 0.05 then 0.25.
                if (spaceTime > charTime)
                {
                    yield return new WaitForSeconds(charTime);
                    text.text = increment + endFormat;
                    yield return new WaitForSeconds(spaceTime - charTime);
                }

                else
                {
                    yield return new WaitForSeconds(spaceTime);
                    text.text = increment + "<color=#" + ColorUtility.ToHtmlStringRGB(lastCharColor) + ">" + textArray[i] + "</color>" + endFormat;
                }
            }

            else
            {
                text.text = increment + "<color=#" + ColorUtility.ToHtmlStringRGB(lastCharColor) + ">" + textArray[i] + "</color>" + endFormat;

                yield return new WaitForSeconds(charTime);
            }

            increment += textArray[i];
        }

        text.text = increment;

        onEndIncrement.Invoke();
    }
}
