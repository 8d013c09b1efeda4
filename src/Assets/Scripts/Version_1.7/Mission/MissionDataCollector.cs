/// <summary>
/// Keeps static running totals of player actions in two sets, lifetime and daily, and passes each
/// new value to CommonUtil.SetDataInt under a fixed key. LoadCollectorData fills the fields from
/// CommonUtil.GetDataInt. When RewardDate's isTodayReward returns true, it zeroes and rewrites the
/// daily set instead of reading it. Each Collect method adds its count to both of its totals and
/// writes them at once; motor upgrades have only a lifetime total. MissionData reads the lifetime
/// fields, so LoadCollectorData has to run before any Collect call or read.
/// </summary>
public class MissionDataCollector
{
    public static int passLevelCount;
    public static int dailyPassLevelCount;

    public static int updateMotorCount;

    public static int coinGetCount;
    public static int dailyCoinGetCount;

    public static int rollerCount;
    public static int dailyRollerCount;

    public static int spiralCount;
    public static int dailySpiralCount;

    public static int knockedCount;
    public static int dailyKnockedCount;

    public static int buyPropCount;
    public static int dailyBuyPropCount;

    /// <summary>
    /// Only the isTodayReward branch resets the daily counters; the lifetime counters are read on
    /// every call, with 0 passed as the fallback when a key has no stored value.
    /// </summary>
    public static void LoadCollectorData()
    {
        if (RewardDate.sharedInstance().isTodayReward() == true)
        {
            dailyCoinGetCount = 0;
            dailyRollerCount = 0;
            dailySpiralCount = 0;
            dailyKnockedCount = 0;
            dailyBuyPropCount = 0;
            dailyPassLevelCount = 0;
            CommonUtil.SetDataInt("DailyCoinGetCount", dailyCoinGetCount);
            CommonUtil.SetDataInt("DailyRollerCount", dailyRollerCount);
            CommonUtil.SetDataInt("DailySpiralCount", dailySpiralCount);
            CommonUtil.SetDataInt("DailyKnockedCount", dailyKnockedCount);
            CommonUtil.SetDataInt("DailyBuyPropCount", dailyBuyPropCount);
            CommonUtil.SetDataInt("DailyPassLevelCount", dailyPassLevelCount);
        }
        else
        {
            dailyCoinGetCount = CommonUtil.GetDataInt("DailyCoinGetCount", 0);
            dailyRollerCount = CommonUtil.GetDataInt("DailyRollerCount", 0);
            dailySpiralCount = CommonUtil.GetDataInt("DailySpiralCount", 0);
            dailyKnockedCount = CommonUtil.GetDataInt("DailyKnockedCount", 0);
            dailyBuyPropCount = CommonUtil.GetDataInt("DailyBuyPropCount", 0);
            dailyPassLevelCount = CommonUtil.GetDataInt("DailyPassLevelCount", 0);
        }

        passLevelCount = CommonUtil.GetDataInt("PassLevelCount", 0);
        updateMotorCount = CommonUtil.GetDataInt("UpdateMotorCount", 0);
        coinGetCount = CommonUtil.GetDataInt("CoinGetCount", 0);
        rollerCount = CommonUtil.GetDataInt("RollerCount", 0);
        spiralCount = CommonUtil.GetDataInt("SpiralCount", 0);
        knockedCount = CommonUtil.GetDataInt("KnockedCount", 0);
        buyPropCount = CommonUtil.GetDataInt("BuyPropCount", 0);
    }

    /// <summary>
    /// Without an earlier LoadCollectorData the statics start at 0, so a call with count 1 writes 1
    /// under PassLevelCount, whatever value was stored there before.
    /// </summary>
    public static void CollectPassLevel(int count)
    {
        passLevelCount += count;
        CommonUtil.SetDataInt("PassLevelCount", passLevelCount);

        dailyPassLevelCount += count;
        CommonUtil.SetDataInt("DailyPassLevelCount", dailyPassLevelCount);
    }

    /// <summary>
    /// This has no daily counterpart, so only UpdateMotorCount is written.
    /// </summary>
    public static void CollectUpdateMotor(int count)
    {
        updateMotorCount += count;
        CommonUtil.SetDataInt("UpdateMotorCount", updateMotorCount);
    }

    public static void CollectCoinGet(int count)
    {
        coinGetCount += count;
        CommonUtil.SetDataInt("CoinGetCount", coinGetCount);

        dailyCoinGetCount += count;
        CommonUtil.SetDataInt("DailyCoinGetCount", dailyCoinGetCount);
    }

    public static void CollectRoller(int count)
    {
        rollerCount += count;
        CommonUtil.SetDataInt("RollerCount", rollerCount);

        dailyRollerCount += count;
        CommonUtil.SetDataInt("DailyRollerCount", dailyRollerCount);
    }

    public static void CollectSpiral(int count)
    {
        spiralCount += count;
        CommonUtil.SetDataInt("SpiralCount", spiralCount);

        dailySpiralCount += count;
        CommonUtil.SetDataInt("DailySpiralCount", dailySpiralCount);
    }

    public static void CollectKnocked(int count)
    {
        knockedCount += count;
        CommonUtil.SetDataInt("KnockedCount", knockedCount);

        dailyKnockedCount += count;
        CommonUtil.SetDataInt("DailyKnockedCount", dailyKnockedCount);
    }

    /// <summary>
    /// The count is added as given, so a negative count lowers both totals and can turn a mission
    /// back to Undone on the next UpdateExeCount.
    /// </summary>
    public static void CollectBuyProp(int count)
    {
        buyPropCount += count;
        CommonUtil.SetDataInt("BuyPropCount", buyPropCount);

        dailyBuyPropCount += count;
        CommonUtil.SetDataInt("DailyBuyPropCount", dailyBuyPropCount);
    }
}
