/*
 * Holds a mission's persisted progress: the current level index, the counted executions and the
 * state.
 */
using UnityEngine;

public class MissionSaveData 
{

    public int missionLevel;
    public int exeCount;
    public MissionState state;
}
