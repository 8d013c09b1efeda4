// Tests of the game's own rules: the encrypted save, time formatting, weighted choice,
// the daily reward's new-day rule and star counting.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game's rule code directly in the test process, with no Phone or load context. Its
/// static state, prefs and UserAllInfo are shared by every test here. That is why the assembly
/// attribute turns off parallel runs, and why the tests that read saved data start with
/// EngineDriver.Reset. RewardDue is the one helper: it sets the two dates the reward rule compares,
/// then asks RewardDate for its answer.
/// </summary>
public class RuleTests
{
    [Fact]
    public void SaveRoundTripIsEncrypted()
    {
        // Reset runs first, so what this test reads comes from its own writes.
        EngineDriver.Reset();
        CommonUtil.SetDataInt("GoldCount", 1234);
        CommonUtil.SetDataBool("Motor3Lock", false);
        CommonUtil.SetDataFloat("Season0Level1RecordTime", 83.25f);
        CommonUtil.SetDataString("NickName", "车手 Rider");

        Assert.Equal(1234, CommonUtil.GetDataInt("GoldCount", 0));
        Assert.False(CommonUtil.GetDataBool("Motor3Lock", true));
        Assert.Equal(83.25f, CommonUtil.GetDataFloat("Season0Level1RecordTime", 0f));
        Assert.Equal("车手 Rider", CommonUtil.GetDataString("NickName", string.Empty));

        // Neither the key nor the value is kept as plain text.
        Assert.Null(PlayerPrefs.GetString("GoldCount", null));
        // Values are stored under a 16-character MD5-based key, and the string under it doesn't
        // hold the plain number.
        string storedKey = StringEncryption.GetMd5_16("GoldCount");
        Assert.Equal(16, storedKey.Length);
        string stored = PlayerPrefs.GetString(storedKey, null);
        Assert.NotNull(stored);
        Assert.DoesNotContain("1234", stored);
        Assert.DoesNotContain("Rider", PlayerPrefs.GetString(StringEncryption.GetMd5_16("NickName"), null));

        // A key never saved gives the default.
        Assert.Equal(7, CommonUtil.GetDataInt("Prop3Count", 7));
        Assert.True(CommonUtil.GetDataBool("Motor5Lock", true));
        Assert.Equal(1.5f, CommonUtil.GetDataFloat("Season1Level1RecordTime", 1.5f));
        Assert.Equal("none", CommonUtil.GetDataString("Unsaved", "none"));

        // Saving again replaces the value.
        CommonUtil.SetDataInt("GoldCount", 0);
        Assert.Equal(0, CommonUtil.GetDataInt("GoldCount", 99));

        // a key longer than eight characters decrypts as it encrypts, with its first eight
        Assert.Equal("1234", StringEncryption.DecryptDES(StringEncryption.EncryptDES("1234", "CHANGEME2"), "CHANGEME2"));
    }

    [Fact]
    public void FormatTimeIsMinutesSecondsMilliseconds()
    {
        Assert.Equal("01:23.500", CommonUtil.GetFormatTime(83.5f));
        // Milliseconds are truncated, not rounded: 7.0078125 s has 7.8 ms and shows 007, and
        // 0.046875 s has 46.875 ms and shows 046. These inputs are exact binary fractions, so
        // float noise can't shift a digit.
        Assert.Equal("00:07.007", CommonUtil.GetFormatTime(7.0078125f));
        Assert.Equal("00:00.046", CommonUtil.GetFormatTime(0.046875f));
        Assert.Equal("10:00.000", CommonUtil.GetFormatTime(600f));
    }

    [Fact]
    public void ChooseProbabilitiesFollowsTheWeights()
    {
        // A fixed seed makes the counts repeatable. Weights 3:1 over 4000 draws expect about 3000
        // and 1000, each checked within ±300, and zero weights are never chosen.
        UnityEngine.Random.InitState(20140601);
        int[] weights = { 0, 3, 0, 1 };
        var counts = new int[weights.Length];
        for (int i = 0; i < 4000; i++)
            counts[CommonUtil.ChooseProbabilities(weights)]++;

        Assert.Equal(0, counts[0]);
        Assert.Equal(0, counts[2]);
        Assert.InRange(counts[1], 2700, 3300);
        Assert.InRange(counts[3], 700, 1300);
        // With a single nonzero weight, its index comes back every time.
        for (int i = 0; i < 100; i++)
            Assert.Equal(2, CommonUtil.ChooseProbabilities(new[] { 0, 0, 7 }));
    }

    /// <summary>
    /// Dates are {year, week of year, day of week}. InitDate must run after the six fields are set,
    /// because getLoginCount and isTodayReward are read after it.
    /// </summary>
    static bool RewardDue(int[] lastReward, int[] today, out int loginCount)
    {
        UserAllInfo.allInfo.getrewardyear = lastReward[0];
        UserAllInfo.allInfo.getrewardweekofyear = lastReward[1];
        UserAllInfo.allInfo.getrewarddayofweek = lastReward[2];
        UserAllInfo.allInfo.loginYear = today[0];
        UserAllInfo.allInfo.loginWeekOfYear = today[1];
        UserAllInfo.allInfo.loginDayOfWeek = today[2];
        RewardDate.sharedInstance().InitDate();
        loginCount = RewardDate.sharedInstance().getLoginCount();
        return RewardDate.sharedInstance().isTodayReward();
    }

    [Fact]
    public void DailyRewardIsDueOnANewDay()
    {
        EngineDriver.Reset();
        // With IsNeedPost off, "today" comes from the login fields set by RewardDue.
        GameData.IsNeedPost = false;
        UserAllInfo.allInfo.loginCount = 4;
        int count;

        // On the same day no reward is due and the week's count stays at 4. On the next day a
        // reward is due, and the count is still 4.
        Assert.False(RewardDue(new[] { 2015, 10, 3 }, new[] { 2015, 10, 3 }, out count));
        Assert.Equal(4, count);
        Assert.True(RewardDue(new[] { 2015, 10, 3 }, new[] { 2015, 10, 4 }, out count));
        Assert.Equal(4, count);
        // A new week (even on an earlier weekday) or a new year: due, and the week's count starts again.
        Assert.True(RewardDue(new[] { 2015, 10, 7 }, new[] { 2015, 11, 1 }, out count));
        Assert.Equal(0, count);
        Assert.True(RewardDue(new[] { 2015, 53, 7 }, new[] { 2016, 1, 1 }, out count));
        Assert.Equal(0, count);

        // Played offline (IsNeedPost): today is the phone's date, not what the server said last.
        GameData.IsNeedPost = true;
        var gc = new GregorianCalendar();
        DateTime now = DateTime.Now;
        // The phone's date uses the same rule: weeks start on Monday, and DayOfWeek (Sunday = 0)
        // maps to Monday = 1 through Sunday = 7. For example, Sunday gives (0 + 6) % 7 + 1 = 7.
        int[] phoneToday = { gc.GetYear(now), gc.GetWeekOfYear(now, CalendarWeekRule.FirstDay, DayOfWeek.Monday), ((int)now.DayOfWeek + 6) % 7 + 1 };
        // The year-3000 login date is ignored offline. The last reward was the phone's today, so
        // none is due.
        Assert.False(RewardDue(phoneToday, new[] { 3000, 1, 1 }, out count));
        Assert.Equal(4, count);
        Assert.True(RewardDue(new[] { phoneToday[0] - 1, 53, 7 }, new[] { 1, 1, 1 }, out count));
        Assert.Equal(0, count);
        // IsNeedPost is static and shared by the tests, so it is set back.
        GameData.IsNeedPost = false;
    }

    [Fact]
    public void StarsComeFromSavedRanksAndTasks()
    {
        EngineDriver.Reset();
        CommonUtil.SetDataInt("Season0Level0Rank", 1);
        CommonUtil.SetDataInt("Season0Level1Rank", 2);
        CommonUtil.SetDataBool("Season0Level1Task0", true);
        CommonUtil.SetDataBool("Season0Level1Task1", true);
        CommonUtil.SetDataInt("Season0Level2Rank", 3);
        CommonUtil.SetDataInt("Season0Level3Rank", 4);
        CommonUtil.SetDataBool("Season0Level4Task1", true);
        CommonUtil.SetDataInt("Season2Level5Rank", 6);
        CommonUtil.SetDataBool("Season2Level5Task0", true);

        Client.ClientLogin.LoadLocalLevelData();
        // The local level data is loaded before GameData builds its level totals from it.
        GameData.LoadLevelData();

        int[] season0 = GameData.seasonDatas[0].levelDatas.Select(l => l.starCount).ToArray();
        // The expected stars imply 3, 2, 1 and 0 for ranks 1 through 4, plus one per task done.
        // Level 1 has 2 + 2 = 4, level 4 has only task 1 for 1 star, and the unsaved level 5 has
        // 0. Season 0 sums to 9, and with season 2's single star the total is 10.
        Assert.Equal(new[] { 3, 4, 1, 0, 1, 0 }, season0);
        Assert.Equal(9, GameData.seasonDatas[0].starCount);
        Assert.Equal(0, GameData.seasonDatas[1].starCount);
        Assert.Equal(1, GameData.seasonDatas[2].starCount);
        Assert.Equal(1, GameData.seasonDatas[2].levelDatas[5].starCount);
        Assert.Equal(10, GameData.allStarCount);
    }
}
