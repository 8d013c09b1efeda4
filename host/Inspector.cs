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
}
