/*
 * Holds one level's inspector-set settings (scene, map, laps, timing, tasks, AI entries) and also
 * per-race counters that Unity does not save. Update copies the player's progress for the same
 * season and level from GameData.seasonDatas into these fields: rank, record time, lock and new
 * flags, stars and task completion. Start and OnEnable both call Update, so the values are current
 * whenever the object appears. GetPlayerCount picks one entry of playerCount by the EquipmentRate
 * tier.
 */
using UnityEngine;

public class LevelData : MonoBehaviour
{
    public int seasonIndex;
    public int levelIndex;
    public string levelScene;
    public string levelName;
    public string levelMap;
    public LevelType levelType;
    public int lapCount;
    public int[] playerCount;
    public float limitTime;
    public float[] positionTimes;
    public float recordTime;
    public bool isReverse;
    public int spawnIndex;
    public int playerRank;
    public int starCount;
    public bool isLock;
    public int lockNeedStarNum;
    public int startValue;
    public CostInfo unLockCost;
    public bool isNew;
    public LevelTask[] tasks;
    public LevelAIInfo[] aiInfos;

    /// <summary>
    /// The NonSerialized fields from here on are per-race state; Unity neither stores nor shows
    /// them, so each starts at its field initializer (CountDownTime at 4, the rest at zero or
    /// false).
    /// </summary>
    [System.NonSerialized]
    public int CountDownTime = 4;
    [System.NonSerialized]
    public int DamageCount;
    [System.NonSerialized]
    public int SpiralCount;
    [System.NonSerialized]
    public int RollerCount;
    [System.NonSerialized]
    public int KnockedCount;
    [System.NonSerialized]
    public int GetCoinCount;
    [System.NonSerialized]
    public int CurrentSpeed;
    [System.NonSerialized]
    public float CurrentTime;
    [System.NonSerialized]
    public int CurrentRank;
    [System.NonSerialized]
    public int CurrentLap;
    [System.NonSerialized]
    public int CurrentPlayerCount;
    [System.NonSerialized]
    public float CurrentCountDownTime;
    [System.NonSerialized]
    public float CurrentNitrogenCount;
    [System.NonSerialized]
    public float OverTime;
    [System.NonSerialized]
    public int OverRank;
    [System.NonSerialized]
    public bool isPrewarm;
    [System.NonSerialized]
    public bool isResetGame;
    [System.NonSerialized]
    public bool isWrongWay;
    [System.NonSerialized]
    public bool isFail;

    /// <summary>
    /// When false, Update returns at once, so the fields keep their inspector or last-set values
    /// instead of being overwritten from GameData.
    /// </summary>
    public bool isNeedUpdate = true;

    // Use this for initialization
    void Start()
    {
        Update();
    }

    void OnEnable()
    {
        Update();
    }

    /// <summary>
    /// Public so SeasonShowController.UpdateLevelInfo can refresh every level on demand; Unity also
    /// calls it every frame.
    /// </summary>
    public void Update()
    {
        if (!isNeedUpdate)
        {
            return;
        }

        playerRank = GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].playerRank;
        recordTime = GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].recordTime;

        // If the stored entry is still locked and the global star total has reached
        // lockNeedStarNum, an unlock request is sent with a null callback; it is sent again on
        // every call until GameData reports the level unlocked.
        if (GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].isLock && GameData.allStarCount >= lockNeedStarNum)
        {
            InterfaceForServer.UnlockCheckpoint(seasonIndex, levelIndex, GameData.diamondCount, null);
        }

        // Read after the request, so isLock shows whatever GameData holds right now, not the
        // result of the request.
        isLock = GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].isLock;
        isNew = GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].isNew;


        starCount = GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].starCount;

        // Uses this object's tasks length to index the GameData task array, so that array must be
        // at least as long.
        for (int i = 0; i < tasks.Length; i++)
        {
            tasks[i].isFinished = GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].tasks[i].isFinished;
        }
    }

    /// <summary>
    /// Entries 0, 1 and 2 of playerCount belong to Hight, Mid and Low; any other tier keeps entry
    /// 0. With {8, 6, 4} and Mid it returns 6. A Low tier needs at least three entries.
    /// </summary>
    public int GetPlayerCount()
    {
        int num = playerCount[0];

        EquipmentRate.EPR epr = EquipmentRate.GetEPR();
        switch (epr)
        {
            case EquipmentRate.EPR.Hight:
                num = playerCount[0];
                break;
            case EquipmentRate.EPR.Mid:
                num = playerCount[1];
                break;
            case EquipmentRate.EPR.Low:
                num = playerCount[2];
                break;
            default:
                break;
        }
        return num;
    }
}
