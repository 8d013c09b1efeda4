/*
 * Mirrors one mission's progress from the shared GameData.missionDatas entry at missionIndex into
 * this component, and on request recomputes that entry's count and state from
 * MissionDataCollector's lifetime totals. Start and OnEnable run Update so the fields are current
 * when the object becomes active, and UpdateExeCount runs it first so missionLevel selects the
 * right missinInfo step.
 */
using UnityEngine;

public class MissionData : MonoBehaviour
{
    public int missionIndex;
    public string missionName;
    public MissionType type;
    public int missionLevel;
    public int exeCount;
    /// <summary>
    /// One entry per mission level: missionLevel, read from GameData, indexes this array, so it
    /// needs more entries than the highest stored level.
    /// </summary>
    public MissionInfo[] missinInfo;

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
        // Only Add_Up missions sync; for any other type the fields keep whatever values were set
        // on them.
        if (type == MissionType.Add_Up)
        {
            missionLevel = GameData.missionDatas[missionIndex].missionLevel;
            exeCount = GameData.missionDatas[missionIndex].exeCount;
            missinInfo[missionLevel].state = GameData.missionDatas[missionIndex].state;
        }
    }

    public void UpdateExeCount()
    {
        Update();

        if (type == MissionType.Add_Up)
        {
            // Picks the lifetime total, not the daily one, for the current level's info type; an
            // unlisted type leaves the stored exeCount unchanged.
            switch (missinInfo[missionLevel].type)
            {
                case MissionInfoType.PassLevel:
                    GameData.missionDatas[missionIndex].exeCount = MissionDataCollector.passLevelCount;
                    break;
                case MissionInfoType.BuyProp:
                    GameData.missionDatas[missionIndex].exeCount = MissionDataCollector.buyPropCount;
                    break;
                case MissionInfoType.UpdateMotor:
                    GameData.missionDatas[missionIndex].exeCount = MissionDataCollector.updateMotorCount;
                    break;
                case MissionInfoType.GetCoin:
                    GameData.missionDatas[missionIndex].exeCount = MissionDataCollector.coinGetCount;
                    break;
                case MissionInfoType.Roller:
                    GameData.missionDatas[missionIndex].exeCount = MissionDataCollector.rollerCount;
                    break;
                case MissionInfoType.Spiral:
                    GameData.missionDatas[missionIndex].exeCount = MissionDataCollector.spiralCount;
                    break;
                case MissionInfoType.Knocked:
                    GameData.missionDatas[missionIndex].exeCount = MissionDataCollector.knockedCount;
                    break;
                default:
                    break;
            }

            // A Received mission keeps its state. Otherwise, with totalCount 10, a total of 12
            // gives Done and 9 gives Undone, so a state can fall back if the total drops. This
            // component's own exeCount still holds the older value until Update runs again.
            if (GameData.missionDatas[missionIndex].state != MissionState.Received)
            {
                if (GameData.missionDatas[missionIndex].exeCount >= missinInfo[missionLevel].totalCount)
                {
                    GameData.missionDatas[missionIndex].state = MissionState.Done;
                    UserAllInfo.allInfo.missionDatas[missionIndex].state = MissionState.Done;
                }
                else
                {
                    GameData.missionDatas[missionIndex].state = MissionState.Undone;
                    UserAllInfo.allInfo.missionDatas[missionIndex].state = MissionState.Undone;
                }
            }
        }
    }
}
