// A race from the props menu to its result, the controls, pause and the way back.
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// Plays whole races through a Phone and checks two things: the printed screen from "show", and the
/// game's static state read and written by reflection. Race builds a returning player's save and
/// taps from the main menu to the chosen level's countdown. The test then moves the game on with
/// waits, taps, presses, releases and tilts. Level fetches the selected level object that most
/// assertions read. Each test disposes its phone at the end, which unloads that start's copy of the
/// game so the next test begins with fresh static state.
/// </summary>
public class RaceTests : GameTest
{
    // A returning player with motor 0 in the garage (motor 9 owned, so no promotion moves the garage)
    // starts level 1-1, or the level given, up to the countdown, with the given settings toggled.
    Phone Race(System.Action<AllInfo.UserAllDatas> change = null, string level = "Level1-1", params string[] toggles)
    {
        // Season 0's second and third checkpoints are unlocked so that tests passing Level1-2 or
        // Level1-3 can tap them from the level list.
        Phone phone = Returning(save =>
        {
            save.userMotorDatas[9].islock = false;
            save.seasonDatas[0].checkpointDatas[1].isLock = false;
            save.seasonDatas[0].checkpointDatas[2].isLock = false;
            // The caller's change runs after these defaults, so a test can override any of them,
            // such as the shown motor or the gold.
            if (change != null)
                change(save);
        });
        // Settings are changed on the options screen before the race: it is opened, each toggle is
        // tapped once, and it is closed. For example, {"AutoAttackToggle"} sends tap OptionButton,
        // tap AutoAttackToggle, tap BackButton. With no toggles the options screen is never
        // opened.
        if (toggles.Length > 0)
            phone.Do(toggles.Select(t => "tap " + t).Prepend("tap OptionButton").Append("tap BackButton").ToArray());
        // The first StartButton reaches the level list from the main menu. After the level tap,
        // three more StartButtons step through the pre-race screens, one of them the props screen
        // with RollBuyButton, to the countdown.
        phone.Do("tap StartButton", "tap " + level, "tap StartButton", "tap StartButton", "tap StartButton");
        return phone;
    }

    /// <summary>
    /// The level object is read fresh on each call and typed dynamic, because the game's types live
    /// in the phone's own load context and can't be named here.
    /// </summary>
    static dynamic Level(Phone phone)
    {
        return phone.Get("GameData", "selectedLevel");
    }

    [Fact]
    public void StartingARaceLoadsTheLevelCountsDownAndShowsTheControls()
    {
        Phone phone = Race();
        Assert.Contains("menu: COUNT_DOWN", phone.Do("show"));
        // The waits add up: at 1 s the countdown shows 3, at 3 s it shows 1, and by 6 s play has
        // begun.
        Assert.Contains("sprite CountDown3: CountDown_3", phone.Do("wait 1", "show"));
        Assert.Contains("sprite CountDown1: CountDown_1", phone.Do("wait 2", "show"));
        string hud = phone.Do("wait 3", "show");
        Assert.Contains("menu: BUTTON_PLAY", hud);
        Assert.Contains("button TurnLeftButton: enabled", hud);
        Assert.Contains("button NitrogenButton: enabled", hud);
        Assert.True((bool)phone.Get("GameData", "isStartToPlay"));
        Assert.True((float)Level(phone).CurrentTime > 0);
        // UnityEngine.Debug resolves through the phone's type lookup, which falls back to the
        // Stubs assembly. Its errors list must still be empty after the whole start.
        Assert.Empty((List<string>)phone.Get("UnityEngine.Debug", "errors"));
        phone.Dispose();
    }

    [Fact]
    public void TheControlsSteerBrakeSpeedUpAttackFireAndChangeTheCamera()
    {
        // Seven diamonds and one prop at index 6 set up the missile spending below.
        // AutoAttackToggle turns auto attack off, so only the player's taps knock riders.
        Phone phone = Race(save => { save.diamond = 7; save.propDatas[6].propCount = 1; }, "Level1-1", "AutoAttackToggle");
        // At 5.5 s the countdown is over and play has started.
        phone.Do("wait 5.5");
        Assert.False((bool)phone.Get("GameData", "isAutoAttack"));
        phone.Do("tap UseWeaponButton");
        Assert.Equal(1, (int)Level(phone).KnockedCount);
        phone.Do("wait 2");
        // The player is read once after a 2 s wait. Its lateral value is then compared across the
        // turns.
        dynamic player = ((dynamic)phone.Get("PlayExeMessage", "instance")).player;
        phone.Do("press TurnLeftButton");
        Assert.True((bool)phone.Get("GameData", "isTurnLeft"));
        phone.Do("release TurnLeftButton");
        Assert.False((bool)phone.Get("GameData", "isTurnLeft"));
        // a held turn goes twice as far at twice the sensitivity
        float left = (float)player.lateral;
        Assert.True(left < 0);
        phone.Set("GameData", "sensitivityValue", 1f);
        phone.Do("press TurnRightButton", "release TurnRightButton");
        // lateral goes from left to -left, so the right turn moved 2·|left|. For example, left =
        // -0.3 needs a 0.6 move to end at 0.3. The match is checked to 3 decimals.
        Assert.Equal(-left, (float)player.lateral, 3);

        // Both speed checks compare against the speed taken before braking. Braking must drop
        // below it, and nitrogen after the release must rise above it while using up nitrogen.
        int speed = (int)Level(phone).CurrentSpeed;
        phone.Do("press BrakeButton");
        Assert.True((int)Level(phone).CurrentSpeed < speed);
        float nitrogen = (float)Level(phone).CurrentNitrogenCount;
        phone.Do("release BrakeButton", "tap NitrogenButton");
        Assert.True((int)Level(phone).CurrentSpeed > speed);
        Assert.True((float)Level(phone).CurrentNitrogenCount < nitrogen);

        // The first missile tap uses the one owned missile, so its count goes to 0 and the button
        // disables. After 2 s the button is enabled again and the hit has raised KnockedCount from
        // 1 to 2.
        Assert.Contains("button UseMissileButton: disabled", phone.Do("tap UseMissileButton", "show"));
        Assert.Equal(0, (int)((dynamic)phone.Get("GameData", "propDatas"))[6].propCount);
        Assert.Contains("button UseMissileButton: enabled", phone.Do("wait 2", "show"));
        Assert.Equal(2, (int)Level(phone).KnockedCount);
        // With no missile left, this tap is paid in diamonds: 7 at the start, 2 after it.
        phone.Do("tap UseMissileButton");
        Assert.Equal(2, (int)phone.Get("GameData", "diamondCount"));
        phone.Do("wait 2");
        // With 2 diamonds the third tap can't be paid, so the BigSpree offer opens with timeScale
        // at 0. Closing it and then BuyFail sets timeScale back to 1.
        Assert.Contains("dialog: BigSpree", phone.Do("tap UseMissileButton", "show"));
        Assert.Equal(0f, (float)phone.Get("UnityEngine.Time", "timeScale"));
        phone.Do("tap BigSpreeCloseButton", "tap BuyFailCloseButton");
        Assert.Equal(1f, (float)phone.Get("UnityEngine.Time", "timeScale"));

        phone.Do("tap CameraButton");
        Assert.NotNull(phone.Call("UnityEngine.GameObject", "Find", "TopCamera"));
        phone.Dispose();
    }

    [Fact]
    public void PauseResumeResetRestartAndBackToTheLevels()
    {
        Phone phone = Race();
        // At 6 s the race is in play, so the pause comes from BUTTON_PLAY.
        phone.Do("wait 6");
        Assert.Contains("menu: PAUSE", phone.Do("tap PauseButton", "show"));
        float time = (float)Level(phone).CurrentTime;
        phone.Do("wait 2");
        // While paused, 2 s of waiting leave the race time exactly where it was.
        Assert.Equal(time, (float)Level(phone).CurrentTime);
        Assert.Contains("menu: BUTTON_PLAY", phone.Do("tap ResumeButton", "show"));
        Assert.True((float)Level(phone).CurrentTime > time);

        phone.Do("tap PauseButton", "tap ResetButton");
        Assert.True((bool)Level(phone).isResetGame);
        // After a reset the time scale is 1, so the pause doesn't stay in force.
        Assert.Equal(1f, (float)phone.Get("UnityEngine.Time", "timeScale"));

        phone.Do("tap PauseButton", "tap RestartButton");
        Assert.Contains("menu: COUNT_DOWN", phone.Do("wait 1", "show"));
        // A restart goes back to the countdown with the race time at 0.
        Assert.True((float)Level(phone).CurrentTime == 0);

        phone.Do("wait 6", "tap PauseButton", "tap BackMainButton", "wait 1");
        Assert.Contains("menu: LEVEL", phone.Do("show"));
        Assert.False((bool)phone.Get("GameData", "isStartToPlay"));
        Assert.Null(phone.Call("UnityEngine.GameObject", "Find", "PlayExeMessage"));
        // Leaving the race clears isStartToPlay, removes PlayExeMessage and leaves exactly one
        // object named UI, so returning to the menu doesn't duplicate it.
        Assert.Single((IEnumerable<dynamic>)phone.Call("UnityEngine.EngineDriver", "AllObjects"), go => go.name == "UI");

        // the random prop (a start sprint with this seed) is used up by its race: a restart has it no more
        phone.Do("tap Level1-1", "tap StartButton", "tap StartButton");
        // The seed is set on the props screen just before the roll, so no other random draw comes
        // between it and the rolled prop.
        phone.Call("UnityEngine.Random", "InitState", 1);
        phone.Do("tap RollBuyButton", "tap StartButton", "wait 1");
        // The same props object is read again after the restart, so the flag must be cleared on
        // it.
        dynamic props = phone.Get("PropSelectedInfo", "instance");
        Assert.True((bool)props.isStartSprint);
        phone.Do("wait 6", "tap PauseButton", "tap RestartButton", "wait 1");
        Assert.False((bool)props.isStartSprint);
        phone.Dispose();
    }

    [Fact]
    public void FinishingShowsTheResultSavesItAndOpensTheNextLevel()
    {
        // Gold starts at 100, so the race's coins are goldCount - 100. Motor 10 is unlocked and
        // shown, and auto attack is off.
        Phone phone = Race(save => { save.gold = 100; save.userMotorDatas[10].islock = false; save.motorShowIndex = 10; }, "Level1-1", "AutoAttackToggle");
        string over = phone.Do("wait 45", "show");
        Assert.Contains("menu: OVER", over);
        Assert.Contains("label OverRank: 第一名", over);
        Assert.Contains("sprite OverRankStar3: Star", over);
        Assert.Contains("sprite OverBestRecord: Tag_New_Record", over);
        Assert.Contains("sprite OverTaskStar1: Star", over);
        dynamic level = Level(phone);
        // The expected time text comes from the game's own GetFormatTime applied to the level's
        // OverTime.
        Assert.Contains("label OverTime: " + phone.Call("CommonUtil", "GetFormatTime", (float)level.OverTime), over);
        // For example, goldCount 160 after the race gives 60 coins, and the label must read
        // OverCoins: 60.
        int coins = (int)phone.Get("GameData", "goldCount") - 100;
        Assert.Contains("label OverCoins: " + coins, over);
        Assert.True(coins > 0);
        dynamic saved = ((dynamic)phone.Get("GameData", "seasonDatas"))[0].levelDatas[0];
        Assert.Equal(1, (int)saved.playerRank);
        Assert.Equal((float)level.OverTime, (float)saved.recordTime);
        // The saved copy uses its own field names: checkpointDatas for levelDatas and gold for
        // goldCount.
        Assert.Equal(1, (int)Saved("seasonDatas")[0]["checkpointDatas"][0]["playerRank"]);
        Assert.Equal(100 + coins, (int)Saved("gold"));
        Assert.True((int)((dynamic)phone.Get("GameData", "missionDatas"))[3].exeCount > 0);

        Assert.Contains("menu: COUNT_DOWN", phone.Do("tap NextLevelButton", "wait 1", "show"));
        // NextLevelButton goes straight to the countdown of level index 1, without the level list.
        Assert.Equal(1, (int)Level(phone).levelIndex);

        // the next one, a knockout, lost: no new record
        phone.Do("wait 5", "press BrakeButton");
        // With the brake held from 5 s, the knockout ends by 32 s with the player last.
        string lost = phone.Do("wait 27", "show");
        Assert.Contains("label OverRank: 第六名", lost);
        Assert.DoesNotContain("OverBestRecord", lost);
        phone.Dispose();
    }

    [Fact]
    public void ASlowerRaceKeepsTheBestRecordAndALostOneShowsNoStars()
    {
        Phone phone = Race(save =>
        {
            // A previous best of rank 1 in 30 s, raced on motor 1, which is hired for one race.
            save.seasonDatas[0].checkpointDatas[0].playerRank = 1;
            save.seasonDatas[0].checkpointDatas[0].recordTime = 30f;
            save.userMotorDatas[1].islock = false;
            save.userMotorDatas[1].isHired = true;
            save.userMotorDatas[1].hiredTimes = 1;
            save.motorShowIndex = 1;
        }, "Level1-1", "AutoAttackToggle");
        // Holding the brake from 6 s onward makes this race slower and lost.
        phone.Do("wait 6", "press BrakeButton");
        string over = phone.Do("wait 150", "show");
        Assert.Contains("sprite FailTitle: Title_Fail", over);
        Assert.DoesNotContain("OverRankStar", over);
        Assert.DoesNotContain("OverBestRecord", over);
        dynamic saved = ((dynamic)phone.Get("GameData", "seasonDatas"))[0].levelDatas[0];
        Assert.Equal(1, (int)saved.playerRank);
        // A lost, slower race leaves both the saved rank and the 30 s record as they were.
        Assert.Equal(30f, (float)saved.recordTime);
        dynamic motors = phone.Get("GameData", "motorDatas");
        Assert.Equal(0, (int)motors[1].hiredTimes);
        // The race uses up the one hire: hiredTimes falls to 0 and motor 1 is locked again.
        Assert.True((bool)motors[1].isLock);
        phone.Dispose();
    }

    [Fact]
    public void AKnockoutEndsWhenThePlayerIsKnockedOut()
    {
        Phone phone = Race(null, "Level1-2", "AutoAttackToggle");
        phone.Do("wait 6", "press BrakeButton");
        // The KNOCKED menu comes first, and the OVER menu follows 3 s later.
        Assert.Contains("menu: KNOCKED", phone.Do("wait 24", "show"));
        string over = phone.Do("wait 3", "show");
        Assert.Contains("menu: OVER", over);
        Assert.Contains("label OverRank: 第六名", over);
        Assert.Contains("sprite FailTitle: Title_Fail", over);
        phone.Dispose();
    }

    [Fact]
    public void InGravityModeTheTiltSteersDamageVibratesOnlyWithTheSettingOnAndStuntsCount()
    {
        // ModeToggle switches on tilt steering, and this first ShockToggle tap leaves vibration
        // off.
        Phone phone = Race(null, "Level1-3", "ModeToggle", "ShockToggle");
        phone.Do("wait 5.5");
        Assert.Contains("menu: PLAY", phone.Do("show"));
        dynamic player = ((dynamic)phone.Get("PlayExeMessage", "instance")).player;
        // A tilt to -1 and back to 0 moves the player left.
        phone.Do("tilt -1", "tilt 0");
        Assert.True((float)player.lateral < 0);
        dynamic level = Level(phone);
        phone.Do("wait 3");
        Assert.True((int)level.DamageCount > 0);
        // Damage with no vibration: the setting is off.
        Assert.Equal(0, (int)phone.Get("UnityEngine.Handheld", "vibrations"));

        // the settings from the pause menu, and back to the race
        phone.Do("tap PauseButton", "tap OptionButton", "tap ShockToggle", "tap BackButton");
        Assert.Contains("menu: PAUSE", phone.Do("show"));
        Assert.Contains("menu: PLAY", phone.Do("tap ResumeButton", "show"));
        // Damage is counted from the moment vibration was switched back on in the pause menu.
        int damage = (int)level.DamageCount;
        string over = phone.Do("wait 70", "show");
        // Each later damage vibrates exactly once. For example, damage going from 3 to 8 means 5
        // vibrations.
        Assert.Equal((int)level.DamageCount - damage, (int)phone.Get("UnityEngine.Handheld", "vibrations"));
        Assert.True((int)level.DamageCount > damage);

        // a roller and a spiral a lap: the Roller task is done and the missions count them
        Assert.Contains("label OverTask1: 桶滚x[00FF00]1[-]", over);
        Assert.Contains("sprite OverTaskStar1: Star", over);
        Assert.Equal(2, (int)phone.Get("MissionDataCollector", "rollerCount"));
        Assert.Equal(2, (int)phone.Get("MissionDataCollector", "spiralCount"));
        phone.Dispose();
    }
}
