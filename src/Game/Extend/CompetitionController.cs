/*
 * Turns competition records into playable level settings. SelectCompLevelData takes an index into
 * competitions and fills the shared compLevelData with name, laps, direction, mode, map, scene and
 * AI racers. The numeric codes in each CompetitionDatas (actModel, actMap, and the AI motorId and
 * weaponId) are mapped to game enums and scene names through switch statements; codes that match
 * no case leave defaults or earlier values in place. The remaining classes hold competition,
 * reward, ranking and contact data, and JsonIgnore marks fields that are not part of the JSON.
 */
using System;
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;

public class CompetitionController : MonoBehaviour
{
    /// <summary>
    /// Awake sets this to the latest instance, and other scripts reach the controller through it.
    /// </summary>
    public static CompetitionController instance;
    public CompetitionDatas[] competitions;
    public CompetitionResult[] compResults;
    public CompetitionFinishReward[] playerRewards;
    public FinishedCompetition[] finishedCompetitions;
    public ArrayList[] finishedRewards;
    public ArrayList exchangeRewards;
    public int[] exchangeRewardsArray;
    public string nickName = string.Empty;

    private void Awake()
    {
        instance = this;
    }

    public LevelData compLevelData;
    public TelAndAddress telAndAddress;

    public int CompIndex;

    public bool hasComp = false;
    public bool hasPlayersRanking = false;
    /// <summary>是否有自己的比赛排名</summary>
    public bool hasMyRanking = false;
    /// <summary>是否有自己的领取奖励</summary>
    public bool hasReward = false;

    /// <summary>
    /// 根据比赛Id来设置关卡，选择比赛关卡时使用
    /// </summary>
    public LevelData SelectCompLevelData(int Id)
    {
        // Id is an index into competitions, not an actId. The same compLevelData object is filled
        // and returned on every call, so a reference kept from an earlier call sees the new
        // values.
        compLevelData.levelName = competitions[Id].actName;
        compLevelData.lapCount = competitions[Id].lapCount;
        // actDirection 1 means reverse; any other value runs forward.
        compLevelData.isReverse = (competitions[Id].actDirection == 1);
        compLevelData.levelType = GetLevelType(Id);
        compLevelData.aiInfos = GetAiInfo(competitions[Id].ai);
        // Writes the map and scene into compLevelData directly instead of returning them.
        GetLevelMap(Id);

        return compLevelData;
    }

    private LevelType GetLevelType(int Id)
    {
        LevelType type;
        // Codes 0 to 4 map to the level types below; any other code gives LevelType.None.
        switch (competitions[Id].actModel)
        {
            case 0:
                type = LevelType.Classic;
                break;
            case 1:
                type = LevelType.Knockout;
                break;
            case 2:
                type = LevelType.Fence;
                break;
            case 3:
                type = LevelType.Guide;
                break;
            case 4:
                type = LevelType.Competition;
                break;
            default:
                type = LevelType.None;
                break;
        }
        return type;
    }

    private void GetLevelMap(int Id)
    {
        // Codes 0 to 11 pick a map button name and a scene: three bridge, three city, then two
        // each for snow, dust and mountain. Any other code leaves the map and scene from the
        // previous selection unchanged.
        switch (competitions[Id].actMap)
        {
            case 0:
                compLevelData.levelMap = "Button_Level_Bridge_1";
                compLevelData.levelScene = "Level_Bridge";
                break;
            case 1:
                compLevelData.levelMap = "Button_Level_Bridge_2";
                compLevelData.levelScene = "Level_Bridge";
                break;
            case 2:
                compLevelData.levelMap = "Button_Level_Bridge_3";
                compLevelData.levelScene = "Level_Bridge";
                break;
            case 3:
                compLevelData.levelMap = "Button_Level_City_1";
                compLevelData.levelScene = "Level_City";
                break;
            case 4:
                compLevelData.levelMap = "Button_Level_City_2";
                compLevelData.levelScene = "Level_City";
                break;
            case 5:
                compLevelData.levelMap = "Button_Level_City_3";
                compLevelData.levelScene = "Level_City";
                break;
            case 6:
                compLevelData.levelMap = "Button_Level_Snow_1";
                compLevelData.levelScene = "Level_Snow";
                break;
            case 7:
                compLevelData.levelMap = "Button_Level_Snow_2";
                compLevelData.levelScene = "Level_Snow";
                break;
            case 8:
                compLevelData.levelMap = "Button_Level_Dust_1";
                compLevelData.levelScene = "Level_Dust";
                break;
            case 9:
                compLevelData.levelMap = "Button_Level_Dust_2";
                compLevelData.levelScene = "Level_Dust";
                break;
            case 10:
                compLevelData.levelMap = "Button_Level_Mountain_1";
                compLevelData.levelScene = "Level_Mountain";
                break;
            case 11:
                compLevelData.levelMap = "Button_Level_Mountain_2";
                compLevelData.levelScene = "Level_Mountain";
                break;
            default:
                break;
        }
    }

    private LevelAIInfo[] GetAiInfo(AiDatas[] ai)
    {
        // Always nine slots, of which only the first ai.Length are filled; the rest stay null.
        LevelAIInfo[] aiInfos = new LevelAIInfo[9];
        for (int i = 0; i < ai.Length; i++)
        {
            aiInfos[i] = new LevelAIInfo();
            aiInfos[i].aiLevel = ai[i].personId;
            // motorId 0 to 10 and weaponId 0 to 3 map to enum values; any other id leaves the
            // field at its default.
            switch (ai[i].motorId)
            {
                case 0:
                    aiInfos[i].motorType = MotorType.Haojue;
                    break;
                case 1:
                    aiInfos[i].motorType = MotorType.LiFan;
                    break;
                case 2:
                    aiInfos[i].motorType = MotorType.ChuanQi;
                    break;
                case 3:
                    aiInfos[i].motorType = MotorType.LinMu;
                    break;
                case 4:
                    aiInfos[i].motorType = MotorType.YAMAHA;
                    break;
                case 5:
                    aiInfos[i].motorType = MotorType.BenTian;
                    break;
                case 6:
                    aiInfos[i].motorType = MotorType.HaLei;
                    break;
                case 7:
                    aiInfos[i].motorType = MotorType.BaoMa;
                    break;
                case 8:
                    aiInfos[i].motorType = MotorType.DaoQi;
                    break;
                case 9:
                    aiInfos[i].motorType = MotorType.FaLaLi;
                    break;
                case 10:
                    aiInfos[i].motorType = MotorType.ChuangZhanJi;
                    break;
                default:
                    break;
            }
            switch (ai[i].weaponId)
            {
                case 0:
                    aiInfos[i].weaponType = WeaponType.Boots;
                    break;
                case 1:
                    aiInfos[i].weaponType = WeaponType.Bat;
                    break;
                case 2:
                    aiInfos[i].weaponType = WeaponType.Chain;
                    break;
                case 3:
                    aiInfos[i].weaponType = WeaponType.Cactus;
                    break;
                default:
                    break;
            }
        }
        return aiInfos;
    }
}



/// <summary>
/// 比赛数据类
/// </summary>
[Serializable]
public class CompetitionDatas
{
    public int actId;
    public int lapCount;
    public string actName;
    public int finishTime;
    /// <summary>
    /// Not serialized; it is derived from finishTime each time it is read.
    /// </summary>
    [JsonIgnore]
    public DateTime EndTime
    {
        get
        {
            return GetTime(finishTime.ToString());
        }
    }
    public int actMap;
    public int actDirection;
    public int actModel;
    public int isFinish;
    public int playerNum;
    public int isFirst;
    public AiDatas[] ai;
    public CompetitionReward[] award;
    /// <summary>
    /// These three fields are skipped by Json.NET, so they are neither read from nor written to
    /// JSON.
    /// </summary>
    [JsonIgnore]
    public string nickName;
    [JsonIgnore]
    public int playerRanking;
    [JsonIgnore]
    public float recordTime;


    /// <summary>
    /// Treats the timestamp as Unix seconds. Appending seven zeros multiplies it by 10,000,000,
    /// which gives .NET ticks of 100 ns each. For example, "86400" becomes 864000000000 ticks, one
    /// day after the epoch converted to local time.
    /// </summary>
    public static DateTime GetTime(string timeStamp)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        return dtStart.Add(toNow);
    }
}

/// <summary>
/// ai数据类
/// </summary>
[Serializable]
public class AiDatas
{
    public int aiId;
    public int personId;
    public int motorId;
    public int weaponId;

}

/// <summary>
/// 比赛奖励类
/// </summary>
[Serializable]
public class CompetitionReward
{
    public int actid;
    public int ranking;
    public int condition;
    public string timebefore;
    public int awardtype;
    public int awardcount;

}

/// <summary>
/// 比赛完成时的奖励
/// </summary>
[Serializable]
public class CompetitionFinishReward
{
    public int actid;
    public int awardtype;
    public int awardcount;
    public int actmap;
    public string actname;
}

/// <summary>
/// 比赛排名记录类
/// </summary>
[Serializable]
public class CompetitionResult
{
    public string nickName;
    public int motorId;
    public int ranking;
    public float recordTime;
}

public class FinishedCompetition
{
    public int actId;
    public int actMap;
    public string actName;
    public CalculatedRewardInfo calculatedRewardInfo;
    public FinishedCompetition()
    {
        // The reward list has to exist before slot 0 is written. At construction time actId still
        // holds its default value.
        calculatedRewardInfo = new CalculatedRewardInfo();
        calculatedRewardInfo.rewardInfo[0] = actId;
    }
}

public class CalculatedRewardInfo
{
    /// <summary>
    /// Created with capacity 13, and the constructor fills it with 13 zeros so that indexes 0 to 12
    /// can be assigned directly.
    /// </summary>
    public ArrayList rewardInfo = new ArrayList(13);
    public CalculatedRewardInfo()
    {
        // Adding items up to the capacity does not grow it, so the loop stops after exactly 13
        // entries.
        for (int i = 0; i < rewardInfo.Capacity; i++)
        {
            rewardInfo.Add(0);
        }
    }
}

/// <summary>
/// 奖品兑换时的电话号码及地址类
/// </summary>
public class TelAndAddress
{
    public string nickname;
    public string phone;
    public string address;
}
