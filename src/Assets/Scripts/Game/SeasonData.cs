/*
 * Mirrors one season's lock flag and star count from GameData.seasonDatas at the same index. While
 * that stored season is locked and the global star total reaches lockNeedStarNum, it asks the
 * server to unlock the season. StartAnimation hands the unlock effect to the lock button.
 * SeasonSaveData is a plain holder for a season's saved lock state, stars and level entries.
 */
using UnityEngine;

public class SeasonData : MonoBehaviour
{
    public string seasonName;
    public int seasonIndex;
    public bool isLock;
    public CostInfo unlockCost;
    public int lockNeedStarNum;
    public int starCount;
    public LevelData[] levelDatas;
    public SeasonShowController seasonController;
    public UnLockSeasonButton lockButton;

    // Use this for initialization
    void Start()
    {
        Update();
    }

    void OnEnable()
    {
        Update();
    }

    #region 更新显示

    void Update()
    {
        // Nothing is refreshed while an animation plays, so the shown lock state stays as it is
        // until the animation ends.
        if (GameData.isPlayAnimation)
        {
            return;
        }

        if (GameData.seasonDatas[seasonIndex].isLock && GameData.allStarCount >= lockNeedStarNum)
        {
            // The callback is empty, so the local fields change only once GameData itself reports
            // the new state.
            InterfaceForServer.SeasonUnlock(seasonIndex, false, (ondone) =>
                {
                });
        }

        isLock = GameData.seasonDatas[seasonIndex].isLock;
        starCount = GameData.seasonDatas[seasonIndex].starCount;
    }

    #endregion

    #region 解锁动画
    public void StartAnimation()
    {
        lockButton.StartAnimation();
    }

    #endregion
}

#region 保存

public class SeasonSaveData
{
    public bool isLock;
    public int starCount;
    public LevelSaveData[] levelDatas;
}

#endregion
