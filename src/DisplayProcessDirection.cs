/*
 * Rebuilds a list of direction arrows from a ProcessDirection. Each run of equal consecutive
 * directions becomes one item that carries the run length. Once layout has caught up, the list
 * scrolls to the bottom.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DisplayProcessDirection : ProcessDirectionPropertyDisplayer {
    [SerializeField]
    private RectTransform container;
    [SerializeField]
    private GameObject directionPrefab;
    [SerializeField]
    private ScrollRect myScrollRect;

    public override void Display(ProcessDirection item) {

        if (container == null || directionPrefab == null) {

            return;
        }

        // Destroy is deferred to the end of the frame, so childCount and child indexes stay fixed
        // while this loop runs.
        for (int i = 0; i < container.childCount; i++) {

            Destroy(container.GetChild(i).gameObject);
        }

        int sameArrowCount = 1;

        for (int i = 0; i < item.Count; i++) {

            // A run ends at the last entry or where the next direction differs, e.g. A, A, B
            // yields ArrowId 1 with count 2, then ArrowId 2 with count 1.
            if (i == item.Count - 1 || item.GetDirection(i) != item.GetDirection(i + 1)) {

                var directionItem = Instantiate(directionPrefab, container, false).GetComponent<DirectionItem>();

                directionItem.ArrowId = i;
                directionItem.ArrowCount(sameArrowCount);
                directionItem.ArrowDirection(item.GetDirection(i));

                sameArrowCount = 1;
            }else {

                sameArrowCount++;
            }
        }

        StartCoroutine(ResfreshScrollRectPos());
    }

    /// <summary>
    /// Waits for end of frame so the new items are laid out before scrolling, where 0 is the
    /// bottom.
    /// </summary>
    IEnumerator ResfreshScrollRectPos() {
        yield return new WaitForEndOfFrame();

        myScrollRect.verticalNormalizedPosition = 0;
    }
}
