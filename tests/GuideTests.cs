// The first-time guide: the tutorial level, then the menu guide.
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// Walks a brand-new player through the whole first-entry path, from the guide tip through the
/// tutorial race and the garage and weapon steps of the menu guide, then restarts to check that
/// neither guide comes back.
/// </summary>
public class GuideTests : GameTest
{
    // The tutorial race's steps in their order, each with what closes its hint: the control it names, or its button.
    static readonly string[][] raceSteps =
    {
        new[] { "START", "tap GuideSTARTOK" }, new[] { "TURN_LEFT", "press TurnLeftButton", "release TurnLeftButton" },
        new[] { "PRESS_NITRO", "tap NitrogenButton" }, new[] { "PRESS_BRAKE", "press BrakeButton", "release BrakeButton" },
        new[] { "TURN_RIGHT", "press TurnRightButton", "release TurnRightButton" }, new[] { "ATTACK", "tap UseWeaponButton" },
        new[] { "SHOOT_MISSILE", "tap UseMissileButton" }, new[] { "JUMP", "tap GuideJUMPOK" }, new[] { "FINISH", "tap GuideFINISHOK" }
    };

    [Fact]
    public void ANewPlayerRidesTheTutorialThenTheMenuGuideAndBothAreSavedWhenDone()
    {
        // A new phone on the shared url and prefs, with no save edits, takes the first-entry path.
        var phone = new Phone(url, prefs);
        Assert.Contains("dialog: GuideTip", phone.Do("wait 1", "show"));
        Assert.True((bool)phone.Get("GameData", "isShowMenuGuide"));
        // Escape while the guide tip is up must not bring up the exit dialog, so the guide cannot
        // be left by backing out.
        Assert.DoesNotContain("dialog: Exit", phone.Do("key escape", "show"));

        // The record list is fetched once, before the tap, and read again further down, so these
        // asserts expect it to grow in place.
        var records = (List<string>)phone.Get("Umeng.Analytics", "records");
        phone.Do("tap GuideTipOKButton");
        Assert.Contains("PageBegin 开始加载", records);
        dynamic level = phone.Get("GameData", "selectedLevel");
        Assert.Equal("Guide", level.levelType.ToString());
        // For each step: wait up to 8 seconds for its hint, check that the race is frozen, then
        // play the step's actions and check that the hint label is gone.
        foreach (string[] step in raceSteps)
        {
            string hint = phone.Do("wait 8", "show");
            Assert.Contains("menu: BUTTON_PLAY", hint);
            Assert.Contains("label Guide" + step[0] + "/GuideHintLabel", hint);
            Assert.DoesNotContain("MissileBuyTip", hint);
            // the race holds under the hint; before its own step the missile does not close it
            float time = level.CurrentTime;
            phone.Do("wait 1");
            // Exact float equality is intended here, since a frozen race adds nothing to
            // CurrentTime.
            Assert.Equal(time, (float)level.CurrentTime);
            // Only the START hint is tried against a wrong control. Tapping the missile must leave
            // it open.
            if (step[0] == "START")
                Assert.Contains("label GuideSTART/", phone.Do("tap UseMissileButton", "show"));
            // Skip(1) drops the step name and plays the rest as actions. For example, TURN_LEFT
            // sends press TurnLeftButton, release TurnLeftButton, then show.
            Assert.DoesNotContain("label Guide" + step[0] + "/", phone.Do(step.Skip(1).Append("show").ToArray()));
        }
        // Substring(24) cuts the 24-character prefix "FinishLevel Guide_Level_" (12 + 12), so the
        // finish records must be the nine step names, in step order.
        Assert.Equal(new[] { "Start", "TurnLeft", "PressNitro", "PressBrake", "TurnRight", "Attack", "ShootMissile", "Jump", "Finish" },
            records.Where(r => r.StartsWith("FinishLevel Guide_Level_")).Select(r => r.Substring(24)));
        // The tutorial must not log a normal level start.
        Assert.DoesNotContain(records, r => r.StartsWith("StartLevel Level_"));
        Assert.Contains("menu: MAIN", phone.Do("wait 1", "show"));
        // With true as the default, a false result means the flag has actually been written as
        // false.
        Assert.False((bool)phone.Call("CommonUtil", "GetDataBool", "isFirstIntoGame", true));

        phone.Do("tap GarageButton");
        Assert.Contains("label GuideUPDATE_MOTOR/GuideHintLabel", phone.Do("tap UpdateMotorButton", "show"));
        string upgraded = phone.Do("tap PowerUpdateButton", "show");
        Assert.Contains("label GuideEND_UPDATE_MOTOR/GuideHintLabel", upgraded);
        Assert.DoesNotContain("GuideUPDATE_MOTOR/", upgraded);
        dynamic motors = phone.Get("GameData", "motorDatas");
        // The guide's upgrade puts motor 0's first unit at grade 1 and spends the gold down to 0.
        Assert.Equal(1, (int)motors[0].motorUnits[0].unitGrade);
        Assert.Equal(0, (int)phone.Get("GameData", "goldCount"));

        // Back to the menu and on to level 1-1's props screen, where the guide's weapon step
        // waits.
        phone.Do("tap BackButton", "tap StartButton", "tap Level1-1", "tap StartButton");
        Assert.Contains("label GuideSTART_SELECT_WEAPON/GuideHintLabel", phone.Do("tap WeaponButton", "show"));
        string bought = phone.Do("tap BatBuyButton", "show");
        Assert.Contains("label BatWeapon/Count: 1", bought);
        Assert.Contains("label GuideEND_SELECT_WEAPON/GuideHintLabel", bought);

        // Closing the last hint ends the menu guide, both in GameData and in the stored flag.
        Assert.DoesNotContain("GuideEND_SELECT_WEAPON/", phone.Do("tap GuideEND_SELECT_WEAPONOK", "show"));
        Assert.False((bool)phone.Get("GameData", "isShowMenuGuide"));
        Assert.False((bool)phone.Call("CommonUtil", "GetDataBool", "isNeedMenuGuide", true));
        // 181 seconds of game time pass before Saved is read. The other tests use the same wait
        // before checking the save.
        phone.Do("wait 181");
        Assert.False((bool)Saved("SettingDatas")["isFirstIntoGame"]);
        Assert.False((bool)Saved("SettingDatas")["isNeedMenuGuide"]);
        phone.Dispose();

        // A second phone on the same url and prefs must open with neither the guide tip nor the
        // menu guide.
        var again = new Phone(url, prefs);
        Assert.DoesNotContain("dialog: GuideTip", again.Do("wait 1", "show"));
        Assert.False((bool)again.Get("GameData", "isShowMenuGuide"));
        again.Dispose();
    }
}
