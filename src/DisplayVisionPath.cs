/*
 * Reveals this object's children one after another, playing the audio clip and waiting deltaTime
 * after each child it switches on. Display restarts the reveal. If the object is disabled
 * mid-reveal, the restore flag makes OnEnable start it again, and children that are already active
 * are skipped at one frame each.
 */
using System.Collections;
using UnityEngine;

public class DisplayVisionPath : MonoBehaviour
{
    [SerializeField]
    private float deltaTime;
    [SerializeField]
    AudioSource audioSource;

    private bool restore;

    private Coroutine coroutine;

    private void OnEnable()
    {
        if (restore)
        {
            Display();
        }
    }
    private void OnDisable()
    {
        ResetCoroutine();
    }
    private void ResetCoroutine()
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }
    }

    public void Display()
    {
        ResetCoroutine();
        coroutine = StartCoroutine(Fade());
    }
    public void Reset()
    {
        for (int i = 0; i < this.transform.childCount; ++i)
        {
            this.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    IEnumerator Fade()
    {
        restore = true;

        for (int i = 0; i < this.transform.childCount; ++i)
        {
            if (!this.transform.GetChild(i).gameObject.activeInHierarchy)
            {
                this.transform.GetChild(i).gameObject.SetActive(true);
                audioSource.PlayOneShot(audioSource.clip);
                yield return new WaitForSeconds(deltaTime);
            }
            else
            {
                yield return null;
            }
        }

        // Restore is cleared only after the last child, so an interrupted reveal resumes on the
        // next enable.
        coroutine = null;
        restore = false;
    }
}
