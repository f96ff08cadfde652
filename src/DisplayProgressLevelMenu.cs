/*
 * Builds a grid of level entries, one per sprite loaded from Resources, each tagged with a level
 * id from the progress item's Order and showing that level's path sprite, then scrolls the parent
 * ScrollRect toward the row of the last unlocked level.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayProgressLevelMenu : ProgressPropertyDisplayer
{
    [SerializeField]
    private GameObject prefab;

    private Sprite[] sprites;

    protected override void Awake()
    {
        this.sprites = Resources.LoadAll<Sprite>("Textures/AtlasPath");
    }

    private void Start()
    {
        GridLayoutGroup gridLayoutGroup = GetComponent<GridLayoutGroup>();
        RectTransform rectTransform = GetComponent<RectTransform>();

        int columnCount = Mathf.FloorToInt(rectTransform.rect.width / (gridLayoutGroup.cellSize.x + gridLayoutGroup.spacing.x));

        int childCount = this.transform.childCount;
        // The last unlocked id is converted to a zero-based child index; for example, index 7 with
        // 3 columns gives row (7 - 1) / 3 = 2.
        int currentChild = this.Displayer.Item.GetLastUnlockedLevelId() - 1;
        int currentRow = (currentChild - (currentChild % columnCount)) / columnCount;
        int rowCount = Mathf.FloorToInt((childCount - (childCount % columnCount)) / (float)columnCount);

        float normalizedKnownRow;
        // The first two rows keep the view at the top and the last two keep it at the bottom;
        // between those, the view is offset two rows above the current row.
        if (currentRow < 2)
        {
            normalizedKnownRow = 0;
        }
        else if (currentRow >= rowCount - 2)
        {
            normalizedKnownRow = 1;
        }
        else
        {
            normalizedKnownRow = (currentRow - 2) / (float)rowCount;
        }

        // A ScrollRect treats 1 as the top, so the value is inverted.
        GetComponentInParent<ScrollRect>().verticalNormalizedPosition = 1 - normalizedKnownRow;
    }

    public override void Display(Progress item)
    {
        if (prefab == null) { return; }

        for (int i = 0; i < this.transform.childCount; ++i)
        {
            Destroy(this.transform.GetChild(i).gameObject);
        }

        int[] order = item.Order;

        for (int i = 0; i < this.sprites.Length; ++i)
        {
            // The Id is written on the prefab before cloning, so the new instance carries it.
            prefab.GetComponent<DisplayProgressLevelUnlocked>().Id = order[i];

            GameObject instantiate = Instantiate(prefab, this.transform);
            instantiate.name = "lvl " + order[i];
            instantiate.transform.Find("path").gameObject.GetComponent<Image>().sprite = this.sprites[order[i]];
            instantiate.transform.Find("path").gameObject.GetComponent<Image>().SetNativeSize();
        }
    }
}
