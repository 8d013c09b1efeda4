// J25: the first-time guide.
using Xunit;

public class GuideTests : GameTest
{
    [Fact]
    public void TheMenuGuideShowsEachStepAndIsSavedWhenDone()
    {
        var phone = new Phone(url, prefs);
        Assert.Contains("dialog: GuideTip", phone.Do("wait 1", "show"));
        Assert.True((bool)phone.Get("GameData", "isShowMenuGuide"));
        Assert.DoesNotContain("dialog: Exit", phone.Do("tap GuideTipOKButton", "key escape", "show"));

        phone.Do("tap GarageButton");
        Assert.Contains("label GuideUPDATE_MOTOR/GuideHintLabel", phone.Do("tap UpdateMotorButton", "show"));
        string upgraded = phone.Do("tap PowerUpdateButton", "show");
        Assert.Contains("label GuideEND_UPDATE_MOTOR/GuideHintLabel", upgraded);
        Assert.DoesNotContain("GuideUPDATE_MOTOR/", upgraded);
        dynamic motors = phone.Get("GameData", "motorDatas");
        Assert.Equal(1, (int)motors[0].motorUnits[0].unitGrade);
        Assert.Equal(0, (int)phone.Get("GameData", "goldCount"));

        phone.Do("tap BackButton", "tap StartButton", "tap Level1-1", "tap StartButton");
        Assert.Contains("label GuideSTART_SELECT_WEAPON/GuideHintLabel", phone.Do("tap WeaponButton", "show"));
        string bought = phone.Do("tap BatBuyButton", "show");
        Assert.Contains("label BatWeapon/Count: 1", bought);
        Assert.Contains("label GuideEND_SELECT_WEAPON/GuideHintLabel", bought);

        Assert.DoesNotContain("GuideEND_SELECT_WEAPON/", phone.Do("tap GuideEND_SELECT_WEAPONOK", "show"));
        Assert.False((bool)phone.Get("GameData", "isShowMenuGuide"));
        Assert.False((bool)phone.Call("CommonUtil", "GetDataBool", "isNeedMenuGuide", true));
        Assert.False((bool)phone.Call("CommonUtil", "GetDataBool", "isFirstIntoGame", true));
        phone.Do("wait 181");
        Assert.False((bool)Saved("SettingDatas")["isFirstIntoGame"]);
        Assert.False((bool)Saved("SettingDatas")["isNeedMenuGuide"]);
        phone.Dispose();

        var again = new Phone(url, prefs);
        Assert.DoesNotContain("dialog: GuideTip", again.Do("wait 1", "show"));
        Assert.False((bool)again.Get("GameData", "isShowMenuGuide"));
        again.Dispose();
    }
}
