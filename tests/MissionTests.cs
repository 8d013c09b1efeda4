// Missions, settings, the lottery and feedback. Add-up missions: 0 初出茅庐 (races passed: 1 → 500
// gold, then 10, 50), 1 改装新手 (upgrades: 1 → 300 gold, then 10, 30), 3 小有积蓄 (race coins: 1000, 10000).
// Daily slot i holds daily mission i until a new day draws three anew: 0 每日比赛 (1 race → 2 diamonds), 1 每日金币
// (500 race coins → 300 gold).
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// Counts races, upgrades, purchases and coins into add-up and daily missions, receives their
/// rewards once (including across a restart and a new day), and covers the settings, the lottery
/// draw and the feedback entry.
/// </summary>
public class MissionTests : GameTest
{
    /// <summary>
    /// A motor-view swipe as three actions joined by newlines. {0} and {1} are the drag's start and
    /// end x, so 600→300 moves on one motor and 300→600 moves back one.
    /// </summary>
    const string Swipe = "press MotorViewButton\ndrag {0} 300 {1} 300\nrelease MotorViewButton";

    // The end of a race as OverResultInfo reports it: the coins collected, a level passed, the missions updated.
    static void Race(Phone phone, int coins)
    {
        // The coins and one passed level go to the collector before the missions are updated, so
        // the update sees both.
        phone.Call("MissionDataCollector", "CollectCoinGet", coins);
        phone.Call("MissionDataCollector", "CollectPassLevel", 1);
        ((dynamic)phone.Get("MenuRootController", "instance")).missionController.UpdateAllMissions();
    }

    [Fact]
    public void RacesUpgradesAndPurchasesCountAndADoneMissionsRewardIsReceived()
    {
        Phone phone = Returning(save => save.gold = 1000);
        // 600 coins is over the 500 needed for daily mission 1, but under mission 3's goal of
        // 1000.
        Race(phone, 600);
        // the garage opens on motor 9; two swipes on is motor 0: one upgrade, then all units bought (4 more)
        phone.Do("tap GarageButton");
        // Two 600→300 swipes go from motor 9 to motor 0.
        phone.Do((string.Format(Swipe, 600, 300) + "\n" + string.Format(Swipe, 600, 300)).Split('\n'));
        phone.Do("tap UpdateMotorButton", "tap PowerUpdateButton");
        phone.Set("com.evlero.billing.BillingManager", "answerPaid", true);
        // With billing answering paid, the all-upgrade buys the four remaining units. Closing its
        // success dialog and two backs return to the main menu.
        phone.Do("tap AllUpdateMotorButton", "wait 1", "tap BuySuccessCloseButton", "tap BackButton", "tap BackButton");
        // The count covers the missions now done, among them add-up missions 0 and 1 and daily
        // mission 0.
        Assert.Contains("label MissionCount: 4", phone.Do("show"));

        string missions = phone.Do("tap MissionButton", "show");
        Assert.Contains("button AddUpMission0/ReceiveButton: enabled", missions);
        Assert.Contains("label AddUpMission1/Description: 累计强化升级赛车1次", missions);
        Assert.Contains("label AddUpMission1/ReceiveButton/ReceiveLabel: 领取", missions);
        Assert.Contains("label AddUpMission3/Progress/ProgressLabel: 600/1000", missions);
        Assert.Contains("button DailyMission0/ReceiveButton: enabled", missions);

        string next = phone.Do("tap AddUpMission1/ReceiveButton", "wait 1", "show");
        // Receiving moves mission 1 on to its goal of 10. The five upgrades already made (one plus
        // four) still count, so it reads 5/10.
        Assert.Contains("label AddUpMission1/Progress/ProgressLabel: 5/10", next);
        // 800 gold was held before, and mission 1's 300-gold reward brings it to 1100.
        Assert.Contains("label GoldLabel: 1100", next);
        // The reward plays the BuySuccess clip, found by name among the clips NGUITools recorded.
        Assert.Contains("BuySuccess", ((IEnumerable<dynamic>)phone.Get("NGUITools", "played")).Select(clip => (string)clip.name));
        phone.Do("wait 181");
        // A saved missionLevel of 1 means the next goal is kept, not the first one.
        Assert.Equal(1, (int)Saved("missionDatas")[1]["missionLevel"]);
        Assert.Equal(1100, (int)Saved("gold"));
        phone.Dispose();
    }

    [Fact]
    public void AMissionNotYetDoneHasNoReceiveButton()
    {
        Phone phone = Returning(save => { });
        // No mission is done on an untouched save, so no mission tip shows.
        Assert.DoesNotContain("MissionTip", phone.Do("show"));
        string missions = phone.Do("tap MissionButton", "show");
        Assert.Contains("label AddUpMission0/Progress/ProgressLabel: 0/1", missions);
        Assert.DoesNotContain("AddUpMission0/ReceiveButton", missions);
        // The receive button is absent, so a tap on its path is answered with "takes no tap".
        Assert.Contains("takes no tap", phone.Do("tap AddUpMission0/ReceiveButton"));
        phone.Dispose();
    }

    [Fact]
    public void ARewardIsReceivedOnceEvenAfterARestart()
    {
        Phone phone = Returning(save => save.diamond = 10);
        // Five prop purchases complete mission 2. With one race, missions 0 and 2 and daily
        // mission 0 are all ready, and all three are received here.
        phone.Call("MissionDataCollector", "CollectBuyProp", 5);
        Race(phone, 0);
        phone.Do("tap MissionButton", "tap AddUpMission2/ReceiveButton", "tap AddUpMission0/ReceiveButton", "tap DailyMission0/ReceiveButton", "wait 1");
        Assert.Equal(500, (int)phone.Get("GameData", "goldCount"));
        // 10 diamonds plus 2 from the daily race gives 12.
        Assert.Equal(12, (int)phone.Get("GameData", "diamondCount"));
        // The start sprint count of 1 comes from mission 2's reward, since no prop was actually
        // bought.
        Assert.Equal(1, (int)((dynamic)phone.Get("GameData", "propDatas"))[1].propCount);
        // the first change's answer holds the others back until the whole save is posted
        phone.Do("wait 181");
        Assert.Equal(500, (int)Saved("gold"));
        Assert.Equal(1, (int)Saved("propDatas")[1]["propCount"]);

        // the add-up mission has gone on to its next level; the daily one has no more
        phone = Restart(phone);
        string missions = phone.Do("tap MissionButton", "show");
        // Mission 0's single race carries over into its next goal of 10.
        Assert.Contains("label AddUpMission0/Progress/ProgressLabel: 1/10", missions);
        Assert.Contains("button DailyMission0/ReceiveButton: disabled", missions);
        Assert.Contains("label DailyMission0/ReceiveButton/ReceiveLabel: 已领取", missions);
        // After the restart these taps give nothing more: gold, diamonds and props stay at their
        // earlier values.
        Assert.Contains("takes no tap", phone.Do("tap AddUpMission0/ReceiveButton"));
        Assert.Contains("takes no tap", phone.Do("tap DailyMission0/ReceiveButton"));
        Assert.Equal(500, (int)phone.Get("GameData", "goldCount"));
        Assert.Equal(12, (int)phone.Get("GameData", "diamondCount"));
        Assert.Equal(1, (int)((dynamic)phone.Get("GameData", "propDatas"))[1].propCount);
        phone.Dispose();
    }

    [Fact]
    public void DailyMissionsAreDrawnAnewOnANewDay()
    {
        var today = new DateTime(2026, 12, 10);
        // The server's clock is pinned to one day here and moved one day on before the second
        // phone starts.
        server.Clock = () => today;
        Phone phone = Returning(save => { });
        Race(phone, 0);
        phone.Do("tap MissionButton", "tap DailyMission0/ReceiveButton", "wait 181");
        dynamic daily = phone.Get("GameData", "dailyMissionDatas");
        Assert.Equal("Received", daily[0].missionData.state.ToString());
        phone.Dispose();

        server.Clock = () => today.AddDays(1);
        phone = new Phone(url, prefs);
        // Entering on a new day opens a reward dialog.
        Assert.Contains("dialog: Reward", phone.Do("wait 1", "show"));
        daily = phone.Get("GameData", "dailyMissionDatas");
        var drawn = new HashSet<int>();
        for (int i = 0; i < 3; i++)
        {
            drawn.Add((int)daily[i].missionIndex);
            Assert.Equal("Undone", daily[i].missionData.state.ToString());
            Assert.Equal(0, (int)daily[i].missionData.exeCount);
        }
        // Three distinct missionIndex values show that the new day drew three different missions,
        // each reset to Undone with a count of 0.
        Assert.Equal(3, drawn.Count);
        // The daily pass count starts over with the day, while the add-up count of 1 is kept.
        Assert.Equal(0, (int)phone.Get("MissionDataCollector", "dailyPassLevelCount"));
        Assert.Equal(1, (int)phone.Get("MissionDataCollector", "passLevelCount"));
        phone.Dispose();
    }

    static void ChangeEverySetting(Phone phone)
    {
        // All five toggles go from on to off, the drag moves sensitivity from 50% to 75%, and
        // UpdateTipNoSeeButton clears the update-tip check.
        phone.Do("tap OptionButton", "tap MusicToggle", "tap EffectToggle", "tap ShockToggle", "tap ModeToggle",
            "tap AutoAttackToggle", "drag 640 280 560 360", "tap UpdateTipNoSeeButton");
    }

    static void AssertChanged(string settings)
    {
        foreach (string toggle in new[] { "Music", "Effect", "Shock", "Mode", "AutoAttack" })
            Assert.Contains("toggle " + toggle + "Toggle: off", settings);
        Assert.Contains("label SensitivityLabel: 75%", settings);
        // The update-tip check mark is gone once the tip has been turned off.
        Assert.DoesNotContain("UpdateTipTag", settings);
    }

    [Fact]
    public void EachSettingChangesTheGame()
    {
        Phone phone = Returning(save => { });
        dynamic sound = phone.Get("SoundManager", "instance");
        Assert.True((bool)sound.MenuBackGroundMusic.isPlaying);
        string before = phone.Do("tap OptionButton", "show");
        Assert.Contains("toggle MusicToggle: on", before);
        Assert.Contains("label SensitivityLabel: 50%", before);
        Assert.Contains("sprite UpdateTipTag: Tag_Check", before);

        ChangeEverySetting(phone);
        AssertChanged(phone.Do("show"));
        Assert.False((bool)sound.MenuBackGroundMusic.isPlaying);
        Assert.False((bool)phone.Get("GameData", "isShockOpened"));
        Assert.False((bool)phone.Get("GameData", "isButtonMode"));
        Assert.False((bool)phone.Get("GameData", "isAutoAttack"));
        // The sensitivity is compared to 3 decimal places.
        Assert.Equal(0.75f, (float)phone.Get("GameData", "sensitivityValue"), 3);
        Assert.False((bool)Saved("SettingDatas")["isUpdateTipsee"]);

        // sound effects off: a reward comes without its sound
        Race(phone, 0);
        // The played list is counted before the reward. The same list is counted again afterwards,
        // so an unchanged count means no clip played.
        var played = (IEnumerable<object>)phone.Get("NGUITools", "played");
        int sounds = played.Count();
        // Back from the options to the menu, then mission 0, completed by the one race, is
        // received for 500 gold.
        phone.Do("tap BackButton", "tap MissionButton", "tap AddUpMission0/ReceiveButton");
        Assert.Equal(500, (int)phone.Get("GameData", "goldCount"));
        Assert.Equal(sounds, played.Count());
        phone.Dispose();
    }

    [Fact]
    public void EachSettingSurvivesARestart()
    {
        Phone phone = Returning(save => { });
        ChangeEverySetting(phone);
        phone = Restart(phone);
        AssertChanged(phone.Do("tap OptionButton", "show"));
        Assert.False((bool)((dynamic)phone.Get("SoundManager", "instance")).MenuBackGroundMusic.isPlaying);
        // Each value is read with a default it must differ from (false for effects, 0.5 for
        // sensitivity), so a pass proves it was stored.
        Assert.True((bool)phone.Call("CommonUtil", "GetDataBool", "isEffectPaused", false));
        Assert.Equal(0.75f, (float)phone.Call("CommonUtil", "GetDataFloat", "sensitivityValue", 0.5f), 3);
        phone.Dispose();
    }

    [Fact]
    public void ADrawPicksAPrizeByTheWeightsAndLogsItAndFeedbackOpens()
    {
        Phone phone = Returning(save => { });
        // motor 8, one swipe back from the garage's first motor, comes only from the lottery
        phone.Do("tap GarageButton");
        // One 300→600 swipe moves back from the garage's first motor to motor 8.
        phone.Do(string.Format(Swipe, 300, 600).Split('\n'));
        string lottery = phone.Do("tap LotteryButton", "show");
        Assert.Contains("menu: LOTTERY", lottery);
        Assert.Contains("label Prize0/Prize/Count: 永久", lottery);
        Assert.Contains("label GoldLotteryButton/InfoLabel: 1次夺宝", lottery);

        // a draw turns the cards over and back
        Assert.Contains("sprite Prize1/PrizeBG", phone.Do("tap GoldLotteryButton", "wait 1", "show"));
        // Three seconds later the cards' backs are gone.
        Assert.DoesNotContain("PrizeBG", phone.Do("wait 3", "show"));

        // weights 5, 35, 60: the draw takes the prize where a random point of the 100 falls, and logs it
        phone.Call("UnityEngine.Random", "InitState", 1);
        phone.Do("tap GoldLotteryButton");
        // Last() takes the newest debug log line, which the draw has just written.
        Assert.Equal("Lottery Index : 1", ((List<string>)phone.Get("UnityEngine.Debug", "logs")).Last());

        // Two backs leave the lottery and the garage. Feedback opens from the options and is
        // recorded as an analytics event.
        phone.Do("tap BackButton", "tap BackButton", "tap OptionButton", "tap FeedBackButton");
        Assert.Contains("FeedBackStart", (List<string>)phone.Get("Umeng.Analytics", "records"));
        phone.Dispose();
    }
}
