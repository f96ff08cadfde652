/*
 * Shows the user's fragment count and, after the first draw, animates each change by counting from
 * the old value to the new one. The first Display writes the number directly. Later calls start
 * the Increment coroutine and stop any running one, so only one counter moves oldValue and the
 * text.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class DisplayUserIncrementedFragment : UserPropertyDisplayer {

    [SerializeField]
    float delay;
    [SerializeField]
    float duration = 1f;

    Text text;

    /// <summary>
    /// The value the count animation runs from, which Increment moves step by step toward the
    /// target.
    /// </summary>
    int oldValue;
    bool isInit;

    [SerializeField]
    UnityEvent onIncrement = new UnityEvent();
    [SerializeField]
    UnityEvent onEndIncrement = new UnityEvent();

    Coroutine coroutine;

    protected override void Awake() {

        base.Awake();

        text = GetComponent<Text>();
    }
    protected override void OnEnable() {

        base.OnEnable();

        // Captures the value the count animation starts from, unless the draw above has just
        // started an animation from the number shown.
        if (coroutine == null) {

            oldValue = Displayer.Item.Fragment;
        }
    }

    public override void Display(User item) {

        if (isInit) {

            if (oldValue != item.Fragment) {

                if(coroutine != null) {

                    StopCoroutine(coroutine);
                }

                coroutine = StartCoroutine(Increment(item.Fragment));
            }
        } else {

            text.text = item.Fragment.ToString();
            isInit = true;
        }
    }

    IEnumerator Increment(int currentValue) {

        yield return new WaitForSeconds(delay);

        int deltaValue = Mathf.Abs(oldValue - currentValue);
        // The step size spreads the change over about duration seconds at the fixed-step rate: a
        // change of 100, duration 1 and fixedDeltaTime 0.02 give 100 / 50 = 2 per step, raised to
        // 1 for small changes.
        int maxIncrementPerFrame = (int)(deltaValue / (duration / Time.fixedDeltaTime));

        if (maxIncrementPerFrame < 1) {

            maxIncrementPerFrame = 1;
        }

        // The wait between steps is duration divided by the change, e.g. 1 / 100 = 0.01 s.
        float deltaTime = duration / deltaValue;

        while (oldValue != currentValue) {

            if (oldValue > currentValue)   {

                oldValue -= maxIncrementPerFrame;

                // Clamping stops the last step from overshooting the target.
                if (oldValue < currentValue) {

                    oldValue = currentValue;
                }
            } else if (oldValue < currentValue)  {

                oldValue += maxIncrementPerFrame;

                if (oldValue > currentValue) {

                    oldValue = currentValue;
                }
            }

            onIncrement.Invoke();
            text.text = oldValue.ToString();

            yield return new WaitForSeconds(deltaTime);
        }

        onEndIncrement.Invoke();

        coroutine = null;
    }
}
