/*
 * Pairs a daily slot's index into the configured mission list with that slot's saved progress.
 */
using UnityEngine;

public class DailyMissionSaveData
{
    public int missionIndex;
    public MissionSaveData missionData;
}
