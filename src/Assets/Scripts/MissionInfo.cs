/*
 * Describes one mission level: the activity type that is counted, its progress state, its reward
 * and the totalCount that counts as Done. The classes are Serializable so Unity can edit them in
 * the inspector.
 */
using UnityEngine;

[System.Serializable]
public class MissionReward
{
    public MissionRewardType type;
    public int rewardCount;
}
[System.Serializable]
public class MissionInfo
{
    public MissionInfoType type;
    public MissionState state;
    public MissionReward reward;
    public int totalCount;
}

/// <summary>
/// DailyMissions recomputes Undone and Done from progress but never overwrites Received.
/// </summary>
public enum MissionState
{
    Undone,
    Done,
    Received,
}


public enum MissionRewardType
{
    Coin,
    Diamond,
    Performance,
    Reserve,
    RevivalSprint,
    Shield,
    StartSprint,
}

public enum MissionInfoType
{
    BuyMotor,
    BuyProp,
    GetCoin,
    Roller,
    Spiral,
    Knocked,
    PassLevel,
    Share,
    Update,
    UpdateMotor,
    Login
}
