/*
 * Tracks the weekly login-reward streak through one lazily created shared instance. InitDate must
 * run first: it builds the calendar and loads the last-reward year, week and day, plus the current
 * ones, from UserAllInfo.allInfo. When GameData.IsNeedPost is set, the current values are replaced
 * with the local clock, and the login count is derived last. isTodayReward compares those pairs,
 * SetRewardCount chooses the payout, and receivedTodayReward advances the streak, saves the new
 * marks and sends the reward, then the count, to InterfaceForServer.
 */
using System;
using System.Globalization;
public class RewardDate
{
    private static RewardDate rewardDate = null;
    public static bool hasGetReward;
    private GregorianCalendar gc;
    private int loginYear;
    private int currentYear;
    private int loginWeekOfYear;
    private int currentWeekOfYear;
    private int loginDayOfWeek;
    private int currentDayOfWeek;
    private int loginCount;
    private int rewardCount;
    private DailyRewardType rewardType;
    public static RewardDate sharedInstance()
    {
        if (RewardDate.rewardDate == null)
        {
            RewardDate.rewardDate = new RewardDate();
        }
        return RewardDate.rewardDate;
    }
    /// <summary>
    /// Order matters: the calendar must exist before the helpers read the clock, and InitLoginCount
    /// compares the year and week loaded just before it.
    /// </summary>
    public void InitDate()
    {
        this.gc = new GregorianCalendar();
        this.InitYear();
        this.InitWeekOfYear();
        this.InitDayOfWeek();
        this.InitLoginCount();
    }
    private void InitYear()
    {
        this.loginYear = UserAllInfo.allInfo.getrewardyear;
        this.currentYear = UserAllInfo.allInfo.loginYear;
        if (GameData.IsNeedPost)
        {
            this.currentYear = this.gc.GetYear(DateTime.Now);
        }
    }
    private void InitWeekOfYear()
    {
        this.loginWeekOfYear = UserAllInfo.allInfo.getrewardweekofyear;
        this.currentWeekOfYear = UserAllInfo.allInfo.loginWeekOfYear;
        if (GameData.IsNeedPost)
        {
            // FirstDay with Monday makes week 1 the week that holds January 1, with every week
            // starting on Monday.
            this.currentWeekOfYear = this.gc.GetWeekOfYear(DateTime.Now, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
        }
    }
    private void InitDayOfWeek()
    {
        this.loginDayOfWeek = UserAllInfo.allInfo.getrewarddayofweek;
        this.currentDayOfWeek = UserAllInfo.allInfo.loginDayOfWeek;
        if (GameData.IsNeedPost)
        {
            DayOfWeek today = this.gc.GetDayOfWeek(DateTime.Now);
            // Numbering Monday as 1 through Sunday as 7 makes day comparisons follow the same
            // Monday-start week as the week number.
            switch (today)
            {
                case DayOfWeek.Monday:
                    this.currentDayOfWeek = 1;
                    break;
                case DayOfWeek.Tuesday:
                    this.currentDayOfWeek = 2;
                    break;
                case DayOfWeek.Wednesday:
                    this.currentDayOfWeek = 3;
                    break;
                case DayOfWeek.Thursday:
                    this.currentDayOfWeek = 4;
                    break;
                case DayOfWeek.Friday:
                    this.currentDayOfWeek = 5;
                    break;
                case DayOfWeek.Saturday:
                    this.currentDayOfWeek = 6;
                    break;
                case DayOfWeek.Sunday:
                    this.currentDayOfWeek = 7;
                    break;
                default:
                    this.currentDayOfWeek = 0;
                    break;
            }
        }
    }
    private void InitLoginCount()
    {
        // The streak resets to 0 once the year or week has moved past the last reward, e.g. last
        // week 5 and current week 6; within the same week the stored count is kept.
        if (this.loginYear < this.currentYear || this.loginWeekOfYear < this.currentWeekOfYear)
        {
            this.loginCount = 0;
            return;
        }
        this.loginCount = UserAllInfo.allInfo.loginCount;
    }
    public bool isTodayReward()
    {
        // Each pair is compared on its own. In the same year and week, a last day of 3 and a
        // current day of 4 gives true, while a current day of 3 gives false, meaning today's
        // reward is already taken.
        return this.loginYear < this.currentYear || this.loginWeekOfYear < this.currentWeekOfYear || this.loginDayOfWeek < this.currentDayOfWeek;
    }
    public int getLoginCount()
    {
        return this.loginCount;
    }
    public int getCurrentWeek()
    {
        return this.currentWeekOfYear;
    }
    public void SetRewardCount(int rewardCount, DailyRewardType type)
    {
        this.rewardCount = rewardCount;
        this.rewardType = type;
    }
    public void receivedTodayReward()
    {
        // Recomputed so that a new week restarts the streak at 0 before the increment; a first
        // claim in week 6 yields a count of 1.
        this.InitLoginCount();
        this.loginCount++;
        this.loginYear = this.currentYear;
        CommonUtil.SetDataInt("LoginYear", this.loginYear);
        this.loginWeekOfYear = this.currentWeekOfYear;
        CommonUtil.SetDataInt("LoginWeekOfYear", this.loginWeekOfYear);
        this.loginDayOfWeek = this.currentDayOfWeek;
        CommonUtil.SetDataInt("LoginDayOfWeek", this.loginDayOfWeek);
        // Only Diamond and Gold pay out. The login count goes to the server only after the
        // currency change reports back, and is saved locally only after that second call reports
        // back.
        switch (this.rewardType)
        {
            case DailyRewardType.Diamond:
                InterfaceForServer.DiamondChange(GameData.diamondCount + this.rewardCount, delegate(bool ondone)
                {
                    InterfaceForServer.LoginCountChange(this.loginCount, this.loginYear, this.loginWeekOfYear, this.loginDayOfWeek, delegate(bool loginCountChange)
                    {
                        CommonUtil.SetDataInt("LoginCount", this.loginCount);
                        DialogRootController.instance.TimeToShowNoticeInfo();
                    });
                });
                break;
            case DailyRewardType.Gold:
                InterfaceForServer.GoldChange(GameData.goldCount + this.rewardCount, delegate(bool ondone)
                {
                    InterfaceForServer.LoginCountChange(this.loginCount, this.loginYear, this.loginWeekOfYear, this.loginDayOfWeek, delegate(bool loginCountChange)
                    {
                        CommonUtil.SetDataInt("LoginCount", this.loginCount);
                        DialogRootController.instance.TimeToShowNoticeInfo();
                    });
                });
                break;
            default:
                break;
        }
        // Runs at once rather than after the server callbacks, and reports every non-Diamond type
        // as Gold.
        GameAnalytics.CoinBonusAnaytics(this.rewardCount, this.rewardType == DailyRewardType.Diamond ? CostType.Diamond : CostType.Gold, Umeng.GA.BonusSource.Login);
    }
}
