/*
 * Draws one level tile from its LevelData. Name text and map sprite are set once at Start; each
 * frame after that the name gradient, rank cup, new markers, lock panels, type label and stars are
 * synced with the data. Each toggle calls SetActive only when the current state differs.
 * RecordColor has to run before the first Update so the original gradient can be restored when a
 * level goes from locked to unlocked. The type and lock-requirement labels are rebuilt only when
 * their source values change.
 */
using UnityEngine;

public class LevelShowController : MonoBehaviour
{
    public LevelData levelData;
    public UILabel nameLabel;
    Color nameLabelTopColor;
    Color nameLabelBottomColor;
    public GameObject[] cups;
    public GameObject newTag;
    public GameObject newBG;
    public GameObject unLockBottom;
    public UILabel typeLabel;
    public GameObject[] stars;
    public GameObject lockBottom;
    public UILabel lockLabel;
    public GameObject lockTag;
    public UISprite mapSprite;

    /// <summary>
    /// Cached with None and -1 so the first Update always writes the type and lock labels.
    /// </summary>
    private LevelType levelType = LevelType.None;
    private int lockNeedStarNum = -1;

    // Use this for initialization
    void Start()
    {
        // Order matters: the original gradient must be saved before UpdateName can replace it with
        // the locked colors.
        RecordColor();
        InitShow();
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateName();
        UpdateCups();
        UpdateNew();
        UpdateLock();
        UpdateType();
        UpdateStars();
    }

    void RecordColor()
    {
        nameLabelTopColor = nameLabel.gradientTop;
        nameLabelBottomColor = nameLabel.gradientBottom;
    }

    void InitShow()
    {
        nameLabel.text = levelData.levelName;
        mapSprite.spriteName = levelData.levelMap;
    }

    void UpdateName()
    {
        // A locked level gets a white-to-grey gradient; an unlocked one gets back the colors saved
        // by RecordColor.
        if (levelData.isLock)
        {
            if (nameLabel.gradientTop != Color.white)
            {
                nameLabel.gradientTop = Color.white;
            }
            if (nameLabel.gradientBottom != Color.grey)
            {
                nameLabel.gradientBottom = Color.grey;
            }
        }
        else
        {
            if (nameLabel.gradientTop != nameLabelTopColor)
            {
                nameLabel.gradientTop = nameLabelTopColor;
            }
            if (nameLabel.gradientBottom != nameLabelBottomColor)
            {
                nameLabel.gradientBottom = nameLabelBottomColor;
            }
        }
    }

    /// <summary>
    /// The cup shown is the one at playerRank - 1: rank 1 shows cups[0], rank 3 shows cups[2]. Rank
    /// 0, or a rank past the array, hides every cup.
    /// </summary>
    void UpdateCups()
    {
        for (int i = 0; i < cups.Length; i++)
        {
            if (i == (levelData.playerRank - 1))
            {
                if (!cups[i].activeInHierarchy)
                {
                    cups[i].SetActive(true);
                }
            }
            else
            {
                if (cups[i].activeInHierarchy)
                {
                    cups[i].SetActive(false);
                }
            }
        }
    }

    void UpdateNew()
    {
        // The new markers appear only when the level is both unlocked and flagged new.
        if (!levelData.isLock &&levelData.isNew)
        {
            if (!newTag.activeInHierarchy)
            {
                newTag.SetActive(true);
            }
            if (!newBG.activeInHierarchy)
            {
                newBG.SetActive(true);
            }
        }
        else
        {
            if (newTag.activeInHierarchy)
            {
                newTag.SetActive(false);
            }
            if (newBG.activeInHierarchy)
            {
                newBG.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Locked shows the lock bottom, lock tag and star requirement; unlocked shows only the unlock
    /// bottom.
    /// </summary>
    void UpdateLock()
    {
        if (levelData.isLock)
        {
            if (unLockBottom.activeInHierarchy)
            {
                unLockBottom.SetActive(false);
            }
            if (!lockBottom.activeInHierarchy)
            {
                lockBottom.SetActive(true);
            }
            // The label text is rebuilt only when the required star count changes from the cached
            // value.
            if (lockNeedStarNum != levelData.lockNeedStarNum)
            {
                lockNeedStarNum = levelData.lockNeedStarNum;
                lockLabel.text = "需要[FFF000]" + levelData.lockNeedStarNum + "[-]颗星以解锁";
            }
            if (!lockTag.activeInHierarchy)
            {
                lockTag.SetActive(true);
            }
        }
        else
        {
            if (!unLockBottom.activeInHierarchy)
            {
                unLockBottom.SetActive(true);
            }
            if (lockBottom.activeInHierarchy)
            {
                lockBottom.SetActive(false);
            }
            if (lockTag.activeInHierarchy)
            {
                lockTag.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns early while the type is unchanged. Known types map to fixed label text; any other
    /// value gets the default text.
    /// </summary>
    void UpdateType()
    {
        if (levelType == levelData.levelType)
        {
            return;
        }

        levelType = levelData.levelType;
        string type;
        switch (levelData.levelType)
        {
            case LevelType.Classic:
                type = "经典竞速";
                break;
            case LevelType.Knockout:
                type = "生存模式";
                break;
            case LevelType.Fence:
                type = "障碍模式";
                break;
            case LevelType.Competition:
                type = "全新赛事";
                break;
            default:
                type = "错误";
                break;
        }
        typeLabel.text = type;
    }

    /// <summary>
    /// The first starCount entries are shown and the rest hidden: with three stars and starCount 2,
    /// stars[0] and stars[1] show and stars[2] is hidden.
    /// </summary>
    void UpdateStars()
    {
        for (int i = 0; i < stars.Length; i++)
        {
            if (i < levelData.starCount)
            {
                if (!stars[i].activeInHierarchy)
                {
                    stars[i].SetActive(true);
                }
            }
            else
            {
                if (stars[i].activeInHierarchy)
                {
                    stars[i].SetActive(false);
                }
            }
        }
    }
}
