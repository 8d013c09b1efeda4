/*
 * Keeps the configured daily mission definitions in step with the saved daily progress in
 * GameData, and recomputes that progress from the daily counters in MissionDataCollector. Update
 * copies each slot's saved level, count and state onto the MissionData that the slot's
 * missionIndex selects. It runs at Start, on enable and every frame. UpdateExeCount first does
 * that sync. It then overwrites each saved count with the counter that matches the current level's
 * mission type, derives Done or Undone, and writes count and state through CommonUtil.SetDataInt.
 */
using UnityEngine;

public class DailyMissions : MonoBehaviour
{

    public MissionData[] dailyMissionDatas;

    void Start()
    {
        Update();
      
    }

    void OnEnable()
    {
        Update();
    }

    /// <summary>
    /// Slot i writes into the configured entry named by its missionIndex; for example, slot 0 with
    /// missionIndex 3 writes into dailyMissionDatas[3].
    /// </summary>
    void Update()
    {
        for (int i = 0; i < GameData.dailyMissionCount; i++)
        {
            dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].missionLevel
                = GameData.dailyMissionDatas[i].missionData.missionLevel;
            dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].exeCount
                = GameData.dailyMissionDatas[i].missionData.exeCount;
            // The state goes onto the MissionInfo of the level assigned two statements above, so
            // the level has to be copied first.
            dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].missinInfo[dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].missionLevel].state
                = GameData.dailyMissionDatas[i].missionData.state;

        }   
    }

    public void UpdateExeCount()
    {
        Update();

        for (int i = 0; i < GameData.dailyMissionCount; i++)
        {
            // The type is looked up at the saved level, so levels of one mission with different
            // types read different counters.
            switch (dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].missinInfo[GameData.dailyMissionDatas[i].missionData.missionLevel].type)
            {
                case MissionInfoType.BuyProp:
                    {
                        GameData.dailyMissionDatas[i].missionData.exeCount = MissionDataCollector.dailyBuyPropCount;
                        break;
                    }
                case MissionInfoType.GetCoin:
                     {
                         GameData.dailyMissionDatas[i].missionData.exeCount = MissionDataCollector.dailyCoinGetCount;
                        break;
                     }
                
                case MissionInfoType.Roller:
                     {
                         GameData.dailyMissionDatas[i].missionData.exeCount = MissionDataCollector.dailyRollerCount;
                        break;
                     }
                case MissionInfoType.Spiral:
                     {
                         GameData.dailyMissionDatas[i].missionData.exeCount = MissionDataCollector.dailySpiralCount;
                        break;
                     }
                case MissionInfoType.Knocked:
                     {
                         GameData.dailyMissionDatas[i].missionData.exeCount = MissionDataCollector.dailyKnockedCount;
                        break;
                     }
                case MissionInfoType.PassLevel:
                     {
                         GameData.dailyMissionDatas[i].missionData.exeCount = MissionDataCollector.dailyPassLevelCount;
                        break;
                     }
              
                // Types without a daily counter, such as BuyMotor or Login, keep their saved count
                // unchanged.
                default:
                    break;
            }

            // Once a reward is Received, the state is neither recomputed nor saved again, but the
            // count below is still saved.
            if (GameData.dailyMissionDatas[i].missionData.state != MissionState.Received)
            {
                // Done when the count reaches the level's totalCount. For example, with a
                // totalCount of 5, a count of 5 gives Done and 4 gives Undone; a count that falls
                // back below the total turns Done back into Undone.
                if (GameData.dailyMissionDatas[i].missionData.exeCount
                   >= dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].missinInfo[GameData.dailyMissionDatas[i].missionData.missionLevel].totalCount)
                {
                    GameData.dailyMissionDatas[i].missionData.state = MissionState.Done;
                }
                else
                {
                    GameData.dailyMissionDatas[i].missionData.state = MissionState.Undone;
                }
                // The storage key uses the slot position i, not missionIndex, so saved values
                // follow the daily slot rather than the configured mission.
                CommonUtil.SetDataInt(GameData.DAILY + GameData.MISSION + i + GameData.STATE, (int)GameData.dailyMissionDatas[i].missionData.state);
            }
            CommonUtil.SetDataInt(GameData.DAILY + GameData.MISSION + i + GameData.COUNT, GameData.dailyMissionDatas[i].missionData.exeCount);
        }
    }

    /// <summary>
    /// index is a slot position in GameData's daily list, mapped through its missionIndex to the
    /// configured MissionData.
    /// </summary>
    public MissionData GetMissionData(int index)
    {
        return dailyMissionDatas[GameData.dailyMissionDatas[index].missionIndex];
    }
}
