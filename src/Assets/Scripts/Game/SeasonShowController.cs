/*
 * Holds the current season and level selection and scrolls the season pages with a SpringPanel.
 * Navigation methods set seasonIndex, then ShowToTaget points the panel at the page's negative
 * local x. RecordSelectedSeason saves the index to GameData and preferences and plays the scroll
 * sound. Each frame, a changed panel target (for example from dragging and centering) is mapped
 * back to an index, and the arrow buttons are updated. The unlock path sets
 * GameData.isPlayAnimation, turns off centering and scrolls; when the panel finishes,
 * EndUnLockSeason turns centering back on and starts the season's animation.
 */
using UnityEngine;

public class SeasonShowController : MonoBehaviour
{
    public int seasonIndex;
    public int levelIndex;
    public SeasonData[] seasonDatas;
    public SpringPanel springPanel;
    public UICenterOnChild centerOnChild;
    public GameObject leftButton;
    public GameObject rightButton;

    /// <summary>
    /// The last target this script applied or saw; Update compares it with the panel's target to
    /// notice moves made elsewhere.
    /// </summary>
    Vector3 target = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        // Opens on the season saved in GameData.seasonShowIndex.
        ShowSeason(GameData.seasonShowIndex);
        Update();
    }

    void OnEnable()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (target.x != springPanel.target.x)
        {
            target = springPanel.target;
            UpdateSeasonIndex();
        }
        UpdateLeftRightButton();
    }

    public LevelData SelectedLevel()
    {
        return seasonDatas[seasonIndex].levelDatas[levelIndex];
    }

    public SeasonData SelectedSeason()
    {
        return seasonDatas[seasonIndex];
    }

    /// <summary>
    /// Refreshes every LevelData first, then checks lock state in GameData using a fixed bound of
    /// index 5 for both levels and seasons. At levelIndex 5 and seasonIndex 2 it returns whether
    /// level 0 of season 3 is unlocked. At the last level of season 5 it returns false.
    /// </summary>
    public bool hasNextLevel()
    {
        UpdateLevelInfo();
        if (levelIndex + 1 > 5)
        {
            if (seasonIndex + 1 > 5)
            {
                return false;
            }
            else
            {
                return !GameData.seasonDatas[seasonIndex + 1].levelDatas[0].isLock;
            }
        }
        else
        {
            return !GameData.seasonDatas[seasonIndex].levelDatas[levelIndex + 1].isLock;
        }
    }

    public void UpdateLevelInfo()
    {
        for (int i = 0; i < seasonDatas.Length; i++)
        {
            for (int j = 0; j < seasonDatas[i].levelDatas.Length; j++)
            {
                seasonDatas[i].levelDatas[j].Update();
            }
        }
    }

    public void ToNextLevel()
    {
        if (GameData.isPlayAnimation)
        {
            return;
        }

        // At level 5 of season 5 both indices stay as they are, but ShowSeason still re-centres on
        // the season.
        if (levelIndex >= 5)
        {
            if (seasonIndex < 5)
            {
                seasonIndex++;
                levelIndex = 0;
            }
        }
        else
        {
            levelIndex++;
        }
        ShowSeason(seasonIndex);
    }

    public bool isSelectedSeasonLock()
    {
        return seasonDatas[seasonIndex].isLock;
    }

    /// <summary>
    /// Uses seasonDatas[1]'s x as the page width, so at least two seasons are needed. With pages at
    /// 0, 1280 and 2560 and a target x of -2560, only i = 2 falls in (-3200, -1920). If no page
    /// matches, the index is unchanged.
    /// </summary>
    void UpdateSeasonIndex()
    {
        for (int i = 0; i < seasonDatas.Length; i++)
        {
            if (target.x > -(seasonDatas[i].transform.localPosition.x + seasonDatas[1].transform.localPosition.x / 2) &&
                target.x < -(seasonDatas[i].transform.localPosition.x - seasonDatas[1].transform.localPosition.x / 2))
            {
                seasonIndex = i;
                RecordSelectedSeason();
            }
        }
    }

    public void ShowSeason(int index)
    {
        seasonIndex = index;
        ShowToTaget();
    }

    public void ShowLastUnLockSeason()
    {
        for (int i = seasonDatas.Length - 1; i >= 0; i--)
        {
            if (!seasonDatas[i].isLock)
            {
                ShowSeason(i);
                break;
            }
        }
    }

    public void ShowNextSeason()
    {
        if (seasonIndex >= (seasonDatas.Length - 1))
        {
            return;
        }
        seasonIndex++;
        ShowToTaget();
    }

    public void ShowPreSeason()
    {
        if (seasonIndex <= 0)
        {
            return;
        }
        seasonIndex--;
        ShowToTaget();
    }

    void ShowToTaget()
    {
        // The panel is turned off, given its new target and turned back on, which starts it moving
        // toward that target.
        if (springPanel.enabled)
        {
            springPanel.enabled = false;
        }
        // Storing the same target here makes Update see no change, so UpdateSeasonIndex does not
        // rerun after a move made in code.
        target = new Vector3(-seasonDatas[seasonIndex].transform.localPosition.x, 0.0f, 0.0f);
        springPanel.target = target;
        springPanel.enabled = true;
        RecordSelectedSeason();
    }

    void UpdateLeftRightButton()
    {
        // The left arrow is hidden on the first season and the right arrow on the last; both show
        // in between.
        if (seasonIndex <= 0)
        {
            if (leftButton.activeInHierarchy)
            {
                leftButton.SetActive(false);
            }
            if (!rightButton.activeInHierarchy)
            {
                rightButton.SetActive(true);
            }
        }
        else if (seasonIndex >= seasonDatas.Length - 1)
        {
            if (!leftButton.activeInHierarchy)
            {
                leftButton.SetActive(true);
            }
            if (rightButton.activeInHierarchy)
            {
                rightButton.SetActive(false);
            }
        }
        else
        {
            if (!leftButton.activeInHierarchy)
            {
                leftButton.SetActive(true);
            }
            if (!rightButton.activeInHierarchy)
            {
                rightButton.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Runs on every move made in code and on every match found while dragging; it stores the index
    /// under the SeasonShowIndex key through CommonUtil.SetDataInt.
    /// </summary>
    void RecordSelectedSeason()
    {
        GameData.seasonShowIndex = seasonIndex;
        SoundManager.instance.PlayScorllView();
        CommonUtil.SetDataInt("SeasonShowIndex", GameData.seasonShowIndex);
    }

    public void ShowUnLockSeasonAnimation(int index)
    {
        GameData.isPlayAnimation = true;
        centerOnChild.enabled = false;
        seasonIndex = index;
        if (springPanel.enabled)
        {
            springPanel.enabled = false;
        }
        target = new Vector3(-seasonDatas[seasonIndex].transform.localPosition.x, 0.0f, 0.0f);
        springPanel.target = target;
        // Subscribed here and removed in EndUnLockSeason, so the handler runs once per unlock
        // animation.
        springPanel.onFinished += EndUnLockSeason;
        springPanel.enabled = true;
        RecordSelectedSeason();
    }

    public void EndUnLockSeason()
    {
        centerOnChild.enabled = true;
        springPanel.onFinished -= EndUnLockSeason;
        seasonDatas[seasonIndex].StartAnimation();
    }
}
