/*
 * Lays out one season page in a horizontal strip sized to fatherWidget and shows its lock overlay.
 */
using UnityEngine;

public class SeasonGridItem : MonoBehaviour
{
    public SeasonData seasonData;
    public UIWidget fatherWidget;
    public int index;
    public BoxCollider itemCollider;
    public UISprite lockBG;
    public GameObject levels;
    public GameObject lockInfo;

    private float viewWidth;
    public float cellWidth;

    void Start()
    {
        Update();
    }

    void OnEnable()
    {
        Update();
    }

    void Update()
    {
        // Layout is redone only when the parent width changes. For example, width 1280, cellWidth
        // 960 and index 2 give a levels scale of 1.333 and an x position of 2560.
        if (viewWidth != fatherWidget.width)
        {
            viewWidth = fatherWidget.width;
            levels.transform.localScale = new Vector3(fatherWidget.width / cellWidth, fatherWidget.width / cellWidth, 0.0f);
            transform.localPosition = new Vector3(index * fatherWidget.width, 0.0f, 0.0f);

            itemCollider.size = new Vector3(fatherWidget.width, fatherWidget.height, 0.0f);
            lockBG.width = fatherWidget.width;
            lockBG.height = fatherWidget.height;
        }

        // lockInfo is visible exactly while the season is locked.
        if (seasonData.isLock)
        {
            if (!lockInfo.activeInHierarchy)
            {
                lockInfo.SetActive(true);
            }
        }
        else
        {
            if (lockInfo.activeInHierarchy)
            {
                lockInfo.SetActive(false);
            }
        }
    }
}
