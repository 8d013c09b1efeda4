// Starting the game, logging in, the daily sign-in and leaving; and the sync rules underneath.
using System;
using System.Globalization;
using Xunit;

/// <summary>
/// Starts the game under different server and network conditions. Each test checks the first
/// screens, the game's static state and what the server holds, asked with Phone.Post "Login" or
/// with Saved. ServerSave seeds the server's copy before a Phone starts, server.Clock fixes its
/// date, and server.Stop makes it unreachable. A second Phone on the same prefs shows what survives
/// a restart.
/// </summary>
public class StartTests : GameTest
{
    [Fact]
    public void FirstStartOnlineEntersTheMainMenuWithTheGuideTip()
    {
        var phone = new Phone(url, prefs);
        string screen = phone.Do("wait 1", "show");
        Assert.Contains("menu: MAIN", screen);
        Assert.Contains("dialog: GuideTip", screen);
        // After an online first start, the server knows the player: Login answers "exist".
        Assert.Equal("exist", (string)Phone.Post(url, "Login")["message"]);
        Assert.Equal(0, (int)Saved("gold"));
        phone.Dispose();
    }

    [Fact]
    public void OfflineStartContinuesOnLocalDataAndUploadsOnceTheNetworkIsBack()
    {
        var phone = new Phone(url, prefs);
        // With the network off from the first step, only the continue tip is shown, and no menu
        // yet.
        string tip = phone.Do("net off", "show");
        Assert.Contains("button ContinueButton: enabled", tip);
        Assert.DoesNotContain("menu:", tip);
        Assert.Contains("menu: MAIN", phone.Do("tap ContinueButton", "wait 1", "show"));
        // Playing offline doesn't create the server account.
        Assert.Equal("not exist", (string)Phone.Post(url, "Login")["message"]);

        // The upload waits: 60 s after the network is back the server still has nothing, and by 25
        // s later the account exists and IsNeedPost is cleared.
        phone.Do("wait 100", "net on", "wait 60");
        Assert.Equal("not exist", (string)Phone.Post(url, "Login")["message"]);
        phone.Do("wait 25");
        Assert.Equal("exist", (string)Phone.Post(url, "Login")["message"]);
        Assert.False((bool)phone.Get("GameData", "IsNeedPost"));
        phone.Dispose();
    }

    [Fact]
    public void ReturningPlayerOnAFreshPhoneGetsTheServersSave()
    {
        ServerSave(save =>
        {
            save.gold = 1234;
            save.diamond = 56;
            save.userMotorDatas[2].islock = false;
            save.seasonDatas[0].checkpointDatas[0].playerRank = 1;
            save.missionDatas[1].missionLevel = 2;
        });
        var phone = new Phone(url, prefs);
        string screen = phone.Do("wait 2", "show");
        Assert.Contains("label GoldLabel: 1234", screen);
        Assert.Contains("label DiamondLabel: 56", screen);
        // Rank 1 on the first checkpoint is worth 3 stars, so StarLabel shows 3.
        Assert.Contains("label StarLabel: 3", screen);
        Assert.DoesNotContain("dialog: GuideTip", screen);
        dynamic motors = phone.Get("GameData", "motorDatas");
        dynamic missions = phone.Get("GameData", "missionDatas");
        Assert.False((bool)motors[2].isLock);
        Assert.Equal(2, (int)missions[1].missionLevel);
        phone.Dispose();
    }

    [Fact]
    public void DailySignInGivesTodaysRewardAndCountsTheLogin()
    {
        var today = new DateTime(2026, 12, 10);
        server.Clock = () => today;
        // The week is worked out with the same Monday-first rule the game uses, so the title's
        // week number matches.
        int week = new GregorianCalendar().GetWeekOfYear(today, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
        ServerSave(save =>
        {
            save.diamond = 10;
            save.loginCount = 2;
            save.getrewardyear = 2026;
            save.getrewardweekofyear = week;
            // The last reward was on day 3 of the same week, with 2 logins counted so far.
            save.getrewarddayofweek = 3;
        });
        var phone = new Phone(url, prefs);
        string screen = phone.Do("wait 1", "show");
        Assert.Contains("dialog: Reward", screen);
        Assert.Contains("label RewardTitle: 第" + week + "周签到奖励", screen);
        Assert.Contains("label RewardDay3/RewardLabel: x5", screen);

        // An earlier day's reward can't be tapped.
        Assert.Contains("RewardDay2 takes no tap", phone.Do("tap RewardDay2"));
        phone.Do("tap RewardDay3", "wait 2");
        Assert.Contains("label DiamondLabel: 15", phone.Do("show"));
        // Taking the x5 reward brings diamonds from 10 to 15 and loginCount from 2 to 3 in the
        // server's copy.
        Assert.Equal(15, (int)Saved("diamond"));
        Assert.Equal(3, (int)Saved("loginCount"));
        Assert.Equal(4, (int)Saved("getrewarddayofweek"));
        phone.Dispose();

        // A new start on the same prefs and server, after today's reward has been taken, opens no
        // reward dialog.
        var again = new Phone(url, prefs);
        Assert.DoesNotContain("dialog: Reward", again.Do("wait 1", "show"));
        again.Dispose();
    }

    [Fact]
    public void BackKeyOnTheMainMenuAsksToLeaveAndItsConfirmQuits()
    {
        Phone phone = Returning(save => { });
        // The back key shows the motor promo first, then BigSpree, and only after both are closed
        // the exit dialog.
        Assert.Contains("dialog: MotorPromo", phone.Do("key escape", "show"));
        phone.Do("tap MotorPromoCloseButton");
        Assert.Contains("dialog: BigSpree", phone.Do("show"));
        Assert.Contains("dialog: Exit", phone.Do("tap BigSpreeCloseButton", "show"));
        Assert.Contains("quit", phone.Do("tap ExitConfirmButton"));
        phone.Dispose();
    }

    [Fact]
    public void AnUnreachableServerLeavesTheGameOnLocalData()
    {
        // The server is stopped before the phone starts, so the login can't reach it.
        server.Stop();
        var phone = new Phone(url, prefs);
        Assert.Contains("menu: MAIN", phone.Do("wait 1", "show"));
        // The game keeps IsNeedPost set so the local data is posted later.
        Assert.True((bool)phone.Get("GameData", "IsNeedPost"));
        phone.Dispose();
    }
}
