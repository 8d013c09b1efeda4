/*
 * Keeps a season panel's name and star-count labels matching the season selected on the show
 * controller; it polls each frame and rewrites a label only when its cached value changes.
 */
using UnityEngine;

public class SeasonInfo : MonoBehaviour
{
    public SeasonShowController showController;
    public UILabel nameLabel;
    public UILabel starCountLabel;

    SeasonData seasonData;
    /// <summary>
    /// The -1 differs from any valid array index, so the first UpdateSeason always loads
    /// seasonData.
    /// </summary>
    int seasonIndex = -1;
    int starCount = -1;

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
        UpdateSeason();
        // Must follow UpdateSeason, which assigns seasonData before it is read here.
        UpdateStarCount();
    }

    void UpdateSeason()
    {
        if (seasonIndex != showController.seasonIndex)
        {
            seasonIndex = showController.seasonIndex;
            seasonData = showController.seasonDatas[showController.seasonIndex];

            UpdateNameLabel();
        }
    }

    void UpdateNameLabel()
    {
        nameLabel.text = "赛季" + CommonUtil.GetChineseNum(seasonData.seasonIndex + 1) + "：" + seasonData.seasonName;
    }

    void UpdateStarCount()
    {
        if (starCount != seasonData.starCount)
        {
            starCount = seasonData.starCount;
            // Shows earned over possible stars, e.g. 10 levels with 3 stars each gives "12/30".
            starCountLabel.text = seasonData.starCount + "/" + seasonData.levelDatas.Length * GameData.levelTotalStarCount;
        }
    }
}
