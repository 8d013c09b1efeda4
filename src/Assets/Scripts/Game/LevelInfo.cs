/*
 * Drives the selected-level info panel by following the season and level indices of
 * SeasonShowController each frame. When the selection changes, or after the panel has been
 * disabled, it loads the LevelData (a competition level when GameData.isLoadComp is set) and
 * rewrites the name, player count and lap labels. Every frame it also keeps the map sprite and
 * lock tag in step. ShowUnLockAnimation shrinks the lock icon over one second; FinishAnimation
 * then hides the tag and tells UnLockLevelButton to end.
 */
using UnityEngine;

public class LevelInfo : MonoBehaviour
{
    public SeasonShowController showController;
    public MenuRootController menuController;
    public UILabel nameLabel;
    public UILabel numberLabel;
    public UILabel otherLabel;
    public GameObject lockTag;
    public GameObject lockIcon;
    public UISprite mapSprite;

    /// <summary>
    /// While false, the next UpdateLevelData reloads the level and labels even if the indices have
    /// not changed; OnDisable clears it so re-enabling always refreshes.
    /// </summary>
    bool isSettedLevelData = false;

    LevelData levelData;
    public UnLockLevelButton unLockLevelButton;

    /// <summary>
    /// Start at -1 so the first comparison against the show controller's indices always differs.
    /// </summary>
    int seasionIndex = -1;
    int levelIndex = -1;

    // Use this for initialization
    void Start()
    {
        Update();
    }

    void OnEnable()
    {
        Update();
    }
    void OnDisable()
    {
        isSettedLevelData = false;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateLevelData();
    }

    void UpdateLevelData()
    {
        // In competition mode GameData.selectedLevel is reassigned every frame, before the
        // animation check below.
        if (GameData.isLoadComp)
        {
            GameData.selectedLevel = CompetitionController.instance.SelectCompLevelData(GameData.nowCompetitionArrayPostion);
        }

        // While an animation plays, labels, map and lock tag are all left as they are.
        if (GameData.isPlayAnimation)
        {
            return;
        }
        if (levelIndex != showController.levelIndex || seasionIndex != showController.seasonIndex || !isSettedLevelData)
        {
            levelIndex = showController.levelIndex;
            seasionIndex = showController.seasonIndex;

            if (GameData.isLoadComp)
            {
                levelData = CompetitionController.instance.SelectCompLevelData(CompetitionController.instance.CompIndex);
            }
            else
            {
                levelData = showController.SelectedLevel();
            }
            isSettedLevelData = true;
            UpdateLabelInfo();
        }
        // In the guide scene the map follows GameData.selectedLevel instead of the loaded
        // levelData.
        if (GameData.isInGuideScene)
        {
            if (mapSprite.spriteName != GameData.selectedLevel.levelMap)
            {
                mapSprite.spriteName = GameData.selectedLevel.levelMap;
            }
        }
        else
        {
            UpdateMap();
        }

        // During START_LOAD the lock tag is hidden whatever the lock state; otherwise it is shown
        // only for a locked level.
        if (menuController.currentType() == MenuType.START_LOAD)
        {
            if (lockTag.activeInHierarchy)
            {
                lockTag.SetActive(false);
            }
        }
        else if (levelData.isLock)
        {
            if (!lockTag.activeInHierarchy)
            {
                lockTag.SetActive(true);
            }
            // Restores the full icon size that ShowUnLockAnimation shrinks.
            if (lockIcon.transform.localScale != Vector3.one)
            {
                lockIcon.transform.localScale = Vector3.one;
            }
        }
        else
        {
            if (lockTag.activeInHierarchy)
            {
                lockTag.SetActive(false);
            }
        }
    }

    void UpdateLabelInfo()
    {
        nameLabel.text = levelData.levelName;
        // The count comes from GetPlayerCount, so it depends on the device tier; the bracket tags
        // are NGUI color markup.
        numberLabel.text = "车手数 [FFFF00]" + levelData.GetPlayerCount() + "[-]";
        // Only Classic and Fence levels show a lap count; every other type clears the label.
        switch (levelData.levelType)
        {
            case LevelType.Classic:
            case LevelType.Fence:
                otherLabel.text = "圈数 [FFFF00]" + levelData.lapCount + "[-]";
                break;
            case LevelType.Knockout:
                otherLabel.text = string.Empty;
                break;
            default:
                otherLabel.text = string.Empty;
                break;
        }
    }

    void UpdateMap()
    {
        if (mapSprite.spriteName != levelData.levelMap)
        {
            mapSprite.spriteName = levelData.levelMap;
        }
    }

    public void ShowUnLockAnimation()
    {
        lockIcon.transform.localScale = Vector3.one;
        // Shrinks to 0.01 over one second; the Invoke below waits the same second before hiding
        // the tag.
        iTween.ScaleTo(lockIcon, iTween.Hash("x", 0.01f, "y", 0.01f, "time", 1f));
        Invoke("FinishAnimation", 1f);
    }

    public void FinishAnimation()
    {
        lockTag.SetActive(false);
        unLockLevelButton.EndAnimation();
    }
}
