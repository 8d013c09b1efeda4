/*
 * Refreshes the progress counters of the cumulative missions and the daily set, and counts the
 * missions marked Done across the cumulative and daily arrays in GameData.
 */
using UnityEngine;

public class AllMissionsController : MonoBehaviour
{
    public MissionData[] addUpMissions;
    public DailyMissions dailyMissions;
    void Start()
    {

    }

    public void UpdateAllMissions()
    {
        for (int i = 0; i < addUpMissions.Length; i++)
        {
            addUpMissions[i].UpdateExeCount();
        }
        dailyMissions.UpdateExeCount();
    }

    /// <summary>
    /// Reads GameData rather than the inspector arrays, and only Done counts, so missions already
    /// in the Received state are left out.
    /// </summary>
    public int DoneCount()
    {
        int count = 0;
        for (int i = 0; i < GameData.missionCount; i++)
        {
            if (GameData.missionDatas[i].state == MissionState.Done)
            {
                count++;
            }
        }
        for (int i = 0; i < GameData.dailyMissionCount; i++)
        {
            if (GameData.dailyMissionDatas[i].missionData.state == MissionState.Done)
            {
                count++;
            }
        }
        return count;
    }
}
