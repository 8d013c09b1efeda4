// The inspector values of the scenes, in one place: what the Unity editor held for each component.
using UnityEngine;

static class Inspector
{
    // The week's sign-in rewards: day 1 to 7.
    public static readonly int[] dailyRewardCounts = { 500, 1000, 5, 2000, 3000, 10, 20 };
    public static readonly DailyRewardType[] dailyRewardTypes =
    {
        DailyRewardType.Gold, DailyRewardType.Gold, DailyRewardType.Diamond, DailyRewardType.Gold,
        DailyRewardType.Gold, DailyRewardType.Diamond, DailyRewardType.Diamond
    };

    // The eleven motors in display order (= motorIndex, = server motor id): grade D0 C1 B2 A3 S4.
    public static readonly int[] motorGrades = { 0, 0, 1, 1, 1, 2, 2, 3, 3, 3, 4 };
    // motor 8 comes only from the lottery
    public static readonly int[] motorUnlockValues = { 0, 3000, 8000, 40, 60, 120, 180, 260, 0, 360, 500 };

    // The store's diamond rows: yuan paid, pay code, diamonds given on top. Codes "5" and "4" gift motors 3 and 4.
    public static readonly int[] diamondPays = { 2, 4, 6, 10, 20, 30 };
    public static readonly string[] diamondPayCodes = { "1", "5", "4", "2", "3", "6" };
    public static readonly int[] diamondGifts = { 0, 0, 0, 10, 30, 60 };

    // The motors the store promotes (StoreBoardController.getRandomPromoMotor's list).
    public static readonly int[] promoMotors = { 5, 6, 7, 9, 10 };

    public static MotorData Motor(MotorData motor, int index)
    {
        motor.motorIndex = index;
        motor.motorType = (MotorType)index;
        motor.motorName = CommonUtil.GetMotorNameByMotorId(index);
        motor.motorGrade = motorGrades[index];
        motor.isLock = index != 0;
        motor.unLockCost = Build.Cost(index == 8 ? CostType.Lottery : index < 3 ? CostType.Gold : CostType.Diamond, motorUnlockValues[index]);
        motor.hiredCost = Build.Cost(CostType.Gold, 200 + 100 * index);
        motor.allUpdateCost = Build.Cost(CostType.Yuan, 6, "7");
        motor.handselCost = Build.Cost(CostType.Diamond, 10 * index);
        motor.promoCost = Build.Cost(CostType.Yuan, index < 7 ? 10 : 20, "8");
        motor.isShowTip = index >= 3 && index != 8;
        motor.motorUnits = new MotorUnit[4];
        for (int unit = 0; unit < 4; unit++)
        {
            motor.motorUnits[unit] = new MotorUnit { type = (MotorUnitType)unit, unitGradeInfos = new MotorUnitGradeInfo[6] };
            for (int grade = 0; grade < 6; grade++)
            {
                motor.motorUnits[unit].unitGradeInfos[grade] = new MotorUnitGradeInfo
                {
                    unitValue = UnitValue(unit, index, grade),
                    buyCost = Build.Cost(CostType.Gold, grade == 0 ? 0 : (index + 1) * 200 * grade)
                };
            }
        }
        return motor;
    }

    // engine up to 185, brake up to 1000, nitrogen up to 20 (%), tire from 30 to 45
    static float UnitValue(int unit, int motor, int grade)
    {
        switch (unit)
        {
            case 0:
                return 90 + motor * 8 + grade * 3;
            case 1:
                return 300 + motor * 50 + grade * 20;
            case 2:
                return 5 + motor + grade;
            default:
                return 30 + motor + grade * 0.8f;
        }
    }

    // The ten add-up missions and the six daily ones (one level each): name, what counts, then for each
    // level its total, reward and reward count.
    static readonly object[][] addUpMissions =
    {
        new object[] { "初出茅庐", MissionInfoType.PassLevel, 1, MissionRewardType.Coin, 500, 10, MissionRewardType.Diamond, 10, 50, MissionRewardType.Diamond, 30 },
        new object[] { "改装新手", MissionInfoType.UpdateMotor, 1, MissionRewardType.Coin, 300, 10, MissionRewardType.Diamond, 5, 30, MissionRewardType.Shield, 2 },
        new object[] { "道具达人", MissionInfoType.BuyProp, 5, MissionRewardType.StartSprint, 1, 20, MissionRewardType.Reserve, 2 },
        new object[] { "小有积蓄", MissionInfoType.GetCoin, 1000, MissionRewardType.Coin, 500, 10000, MissionRewardType.Diamond, 10 },
        new object[] { "桶滚高手", MissionInfoType.Roller, 10, MissionRewardType.Coin, 500, 50, MissionRewardType.Performance, 1 },
        new object[] { "螺旋高手", MissionInfoType.Spiral, 10, MissionRewardType.Coin, 500, 50, MissionRewardType.RevivalSprint, 1 },
        new object[] { "击倒之王", MissionInfoType.Knocked, 10, MissionRewardType.Coin, 500, 100, MissionRewardType.Diamond, 20 },
        new object[] { "赛场老将", MissionInfoType.PassLevel, 100, MissionRewardType.Diamond, 50 },
        new object[] { "改装狂人", MissionInfoType.UpdateMotor, 50, MissionRewardType.Diamond, 20, 100, MissionRewardType.Diamond, 50 },
        new object[] { "富甲一方", MissionInfoType.GetCoin, 50000, MissionRewardType.Diamond, 30 },
    };
    static readonly object[][] dailyMissions =
    {
        new object[] { "每日比赛", MissionInfoType.PassLevel, 1, MissionRewardType.Diamond, 2 },
        new object[] { "每日金币", MissionInfoType.GetCoin, 500, MissionRewardType.Coin, 300 },
        new object[] { "每日击倒", MissionInfoType.Knocked, 5, MissionRewardType.Coin, 300 },
        new object[] { "每日桶滚", MissionInfoType.Roller, 3, MissionRewardType.Coin, 300 },
        new object[] { "每日螺旋", MissionInfoType.Spiral, 3, MissionRewardType.Coin, 300 },
        new object[] { "每日道具", MissionInfoType.BuyProp, 2, MissionRewardType.Shield, 1 },
    };

    public static MissionData Mission(MissionData mission, MissionType type, int index)
    {
        object[] m = (type == MissionType.Add_Up ? addUpMissions : dailyMissions)[index];
        mission.missionIndex = index;
        mission.type = type;
        mission.missionName = (string)m[0];
        mission.missinInfo = new MissionInfo[(m.Length - 2) / 3];
        for (int level = 0; level < mission.missinInfo.Length; level++)
        {
            mission.missinInfo[level] = new MissionInfo
            {
                type = (MissionInfoType)m[1],
                totalCount = (int)m[2 + level * 3],
                reward = new MissionReward { type = (MissionRewardType)m[3 + level * 3], rewardCount = (int)m[4 + level * 3] }
            };
        }
        return mission;
    }

    // The lottery: the two draws (cost type, cost, draws) and the prizes (name, kind, count, weight).
    public static readonly LotteryCostType[] lotteryCostTypes = { LotteryCostType.Coin, LotteryCostType.Diamond };
    public static readonly int[] lotteryCosts = { 1000, 100 };
    public static readonly int[] lotteryCounts = { 1, 10 };
    public static readonly string[] prizeNames = { "球棒", "铁链", "仙人掌" };
    public static readonly LotteryType[] prizeTypes = { LotteryType.Weapon, LotteryType.Weapon, LotteryType.Weapon };
    public static readonly int[] prizeCounts = { 0, 3, 3 };
    public static readonly int[] prizeWeights = { 5, 35, 60 };
}
