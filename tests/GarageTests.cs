// The garage. Motors in display order: 0 D级豪爵郎 (owned), 1 力帆 3000 gold, 2 川崎 8000 gold,
// 3 铃木隼 40 diamonds, ... 8 道奇 lottery only, 9 法拉利 360 diamonds (promoted on entry), 10 创战纪.
using Xunit;

/// <summary>
/// Each test starts from a returning player's save on its own server and drives the phone with
/// typed commands: Do returns the phone's replies as text, Get reads the game's state, and Saved
/// reads what reached the server.
/// </summary>
public class GarageTests : GameTest
{
    /// <summary>
    /// A drag from x 600 to x 300 brings up the next motor, and Previous drags the other way. Each
    /// swipe is three commands joined by newlines so that Swipes can split and repeat them.
    /// </summary>
    const string Next = "press MotorViewButton\ndrag 600 300 300 300\nrelease MotorViewButton";
    const string Previous = "press MotorViewButton\ndrag 300 300 600 300\nrelease MotorViewButton";

    /// <summary>
    /// Repeats the swipe's commands count times in one array, so a single Do runs them all. A count
    /// of 0 gives an empty array.
    /// </summary>
    static string[] Swipes(string swipe, int count)
    {
        var commands = new System.Collections.Generic.List<string>();
        for (int i = 0; i < count; i++)
            commands.AddRange(swipe.Split('\n'));
        return commands.ToArray();
    }

    // The garage on the given motor: entry shows motor 9, the promoted one.
    static string Garage(Phone phone, int motor)
    {
        phone.Do("tap GarageButton");
        // Reaching motor m from motor 9 takes m - 9 forward swipes modulo the count, which is (m +
        // 2) modulo it for the eleven motors listed above. Motor 10 takes 1 swipe, motor 0 takes 2
        // because the list wraps, and motor 9 takes none.
        phone.Do(Swipes(Next, (motor + 2) % GameData.motorCount));
        return phone.Do("wait 1", "show");
    }

    [Fact]
    public void BrowsingShowsEachMotorsNameGradeLockAndUnits()
    {
        Phone phone = Returning(save => { });
        string garage = Garage(phone, 10);
        Assert.Contains("label MotorInfo/MotorName: S级创战纪", garage);
        Assert.Contains("sprite MotorInfo/GradeIcon: Icon_Motor_Grade_S", garage);
        Assert.Contains("sprite MotorLockIcon: Icon_Lock", garage);
        Assert.Contains("label BuyMotorButton/CostLabel: 500", garage);
        Assert.Contains("slider PowerBar/Current: 0.9", garage);

        // One more swipe from the last motor wraps to motor 0, which the save already owns, so it
        // shows no lock and can be upgraded. The swipe's own replies are checked along with the
        // show.
        string first = phone.Do(Swipes(Next, 1)) + phone.Do("wait 1", "show");
        Assert.Contains("label MotorInfo/MotorName: D级豪爵郎", first);
        Assert.DoesNotContain("MotorLockIcon", first);
        Assert.Contains("button UpdateMotorButton: enabled", first);
        Assert.Equal(0, (int)phone.Get("GameData", "motorShowIndex"));

        // Swiping back from motor 0 wraps to the last motor, 10. Here the name is read without a
        // wait.
        string last = phone.Do(Swipes(Previous, 1)) + phone.Do("show");
        Assert.Contains("label MotorInfo/MotorName: S级创战纪", last);
        // a swipe typed with spaces to spare swipes as well
        string spaced = phone.Do("press MotorViewButton", "drag 600 300  300 300 ", "release MotorViewButton", "wait 1", "show");
        Assert.Contains("label MotorInfo/MotorName: D级豪爵郎", spaced);
        // A tap with no drag on the same button leaves the phone in the motor view menu.
        Assert.Contains("menu: MOTOR_VIEW", phone.Do("tap MotorViewButton", "show"));
        phone.Dispose();
    }

    [Fact]
    public void BuyingAMotorUnlocksItAfterTheAnimationAndSavesIt()
    {
        // 5000 gold pays for motor 1 at 3000 and leaves 2000, checked both in GameData and in the
        // server's save. The wait 2 covers the buy animation before the success dialog is closed.
        Phone phone = Returning(save => { save.gold = 5000; save.diamond = 50; });
        Garage(phone, 1);
        phone.Do("tap BuyMotorButton", "wait 2");
        string view = phone.Do("tap BuySuccessCloseButton", "show");
        Assert.Contains("menu: MOTOR_VIEW", view);
        Assert.DoesNotContain("MotorLockIcon", view);
        dynamic motors = phone.Get("GameData", "motorDatas");
        Assert.False((bool)motors[1].isLock);
        Assert.Equal(2000, (int)phone.Get("GameData", "goldCount"));
        Assert.False((bool)Saved("userMotorDatas")[1]["islock"]);
        Assert.Equal(2000, (int)Saved("gold"));

        // Back on motor 1, two swipes reach motor 3 at 40 diamonds, so 50 diamonds become 10.
        phone.Do("tap BackButton");
        phone.Do(Swipes(Next, 2));
        phone.Do("tap BuyMotorButton", "wait 2");
        Assert.Equal(10, (int)phone.Get("GameData", "diamondCount"));
        // The diamond buy is checked on the server only after 180 seconds of game time, while the
        // gold buy above is checked there at once.
        phone.Do("wait 180");
        Assert.Equal(10, (int)Saved("diamond"));
        Assert.False((bool)Saved("userMotorDatas")[3]["islock"]);
        phone.Dispose();
    }

    [Fact]
    public void TooLittleMoneyOpensTheStoreOrTheDiamondDeficiencyAndSpendsNothing()
    {
        // 20 diamonds are short of motor 3's 40, so the deficiency dialog opens and motor 3 stays
        // locked. One swipe back reaches motor 2 at 8000 gold, more than the 5000 held, which
        // opens the store instead.
        Phone phone = Returning(save => { save.gold = 5000; save.diamond = 20; });
        Garage(phone, 3);
        Assert.Contains("dialog: DiamondDeficiency", phone.Do("tap BuyMotorButton", "show"));
        Assert.Equal(20, (int)phone.Get("GameData", "diamondCount"));
        dynamic motors = phone.Get("GameData", "motorDatas");
        Assert.True((bool)motors[3].isLock);

        phone.Do("tap DiamondDeficiencyCloseButton");
        phone.Do(Swipes(Previous, 1));
        string store = phone.Do("tap BuyMotorButton", "show");
        Assert.Contains("menu: STORE", store);
        Assert.Equal(5000, (int)phone.Get("GameData", "goldCount"));
        Assert.True((bool)motors[2].isLock);
        phone.Dispose();
    }

    [Fact]
    public void AHiredMotorIsUsedUpByRaces()
    {
        // Hiring motor 1 costs 300 of the 1000 gold and gives one race (剩余1次, one time left).
        // While the hire lasts, the button takes no second tap and the race can start.
        Phone phone = Returning(save => { save.gold = 1000; });
        Garage(phone, 1);
        Assert.Contains("label HiredLabel: 剩余1次", phone.Do("tap HireMotorButton", "show"));
        Assert.Contains("takes no tap", phone.Do("tap HireMotorButton"));
        Assert.Equal(700, (int)phone.Get("GameData", "goldCount"));
        Assert.Equal(1, (int)Saved("userMotorDatas")[1]["hiredTimes"]);
        Assert.Contains("button StartButton: enabled", phone.Do("show"));

        // the end of a race (InterfaceForServer.CheckpointEnd) uses the hire up
        phone.Call("InterfaceForServer", "CheckpointEnd", 0, 0, 100, 0, 4, 60f, 1, 0, false, false, null);
        // Once the race has ended, the motor is locked again and its hire label is gone. A further
        // hire tap then opens the gold spree dialog.
        string garage = phone.Do("wait 0.2", "show");
        Assert.DoesNotContain("HiredLabel", garage);
        Assert.Contains("sprite MotorLockIcon: Icon_Lock", garage);
        dynamic motors = phone.Get("GameData", "motorDatas");
        Assert.False((bool)motors[1].isHired);
        Assert.True((bool)motors[1].isLock);
        Assert.Contains("dialog: GoldSpree", phone.Do("tap HireMotorButton", "show"));
        phone.Dispose();
    }

    [Fact]
    public void UpgradingAUnitSpendsGoldUntilItsTopGrade()
    {
        // Unit 3 starts at grade 5, which the view shows as the tire unit at its top, with no
        // upgrade button. The first power upgrade takes 1000 gold to 800, and the next level is
        // shown at 400.
        Phone phone = Returning(save => { save.gold = 1000; save.userMotorDatas[0].MotorUnits[3].unitGrade = 5; });
        Garage(phone, 0);
        phone.Do("tap UpdateMotorButton");
        string update = phone.Do("tap PowerUpdateButton", "wait 1", "show");
        Assert.Contains("sprite PowerUnit/Grade1: Grade_Pip", update);
        Assert.Contains("label PowerUnit/Before: 93", update);
        Assert.Contains("label PowerUnit/CostLabel: 400", update);
        Assert.Contains("sprite TireUnit/MaxTag: Tag_Max", update);
        Assert.DoesNotContain("TireUpdateButton", update);
        Assert.Equal(800, (int)phone.Get("GameData", "goldCount"));
        Assert.Equal(1, (int)Saved("userMotorDatas")[0]["MotorUnits"][0]["unitGrade"]);

        // The second upgrade pays that 400 and leaves 400, too little for the third level. So the
        // gold spree dialog opens and nothing more is spent.
        phone.Do("tap PowerUpdateButton");
        Assert.Contains("dialog: GoldSpree", phone.Do("tap PowerUpdateButton", "show"));
        Assert.Equal(400, (int)phone.Get("GameData", "goldCount"));
        phone.Dispose();
    }

    [Fact]
    public void UpgradingAllUnitsGoesThroughBilling()
    {
        // The all-units upgrade goes through billing. Without answerPaid the purchase fails; with
        // it, unit 2 is saved at grade 5 and the power unit shows its top tag.
        Phone phone = Returning(save => { });
        Garage(phone, 0);
        phone.Do("tap UpdateMotorButton");
        Assert.Contains("dialog: BuyFail", phone.Do("tap AllUpdateMotorButton", "show"));
        phone.Do("tap BuyFailCloseButton");

        phone.Set("com.evlero.billing.BillingManager", "answerPaid", true);
        string update = phone.Do("tap AllUpdateMotorButton", "wait 1", "show");
        Assert.Contains("dialog: BuySuccess", update);
        Assert.Contains("sprite PowerUnit/MaxTag: Tag_Max", update);
        Assert.Equal(5, (int)Saved("userMotorDatas")[0]["MotorUnits"][2]["unitGrade"]);
        phone.Dispose();
    }

    [Fact]
    public void ThePromotionDialogOffersTheMotorAndBuysItThroughBilling()
    {
        // Passing false keeps the offers open on entry, so the promotion dialog for motor 9 shows,
        // priced at 20 yuan through billing rather than in diamonds.
        Phone phone = Returning(save => save.diamond = 5, false);
        string offer = phone.Do("show");
        Assert.Contains("dialog: MotorPromo", offer);
        Assert.Contains("label MotorPromoDialog/MotorName: A级法拉利V4", offer);
        Assert.Contains("label NowLabel: 仅需20元", offer);
        Assert.Contains("dialog: BuyFail", phone.Do("tap MotorPromoBuyButton", "show"));
        phone.Do("tap BuyFailCloseButton");

        // Once paid, the offer unlocks motor 9 and adds 90 diamonds to the 5 held, then leads to
        // the motor view.
        phone.Set("com.evlero.billing.BillingManager", "answerPaid", true);
        phone.Do("tap MotorPromoBuyButton", "wait 2");
        Assert.Contains("menu: MOTOR_VIEW", phone.Do("tap BuySuccessCloseButton", "show"));
        dynamic motors = phone.Get("GameData", "motorDatas");
        Assert.False((bool)motors[9].isLock);
        Assert.Equal(95, (int)phone.Get("GameData", "diamondCount"));
        // No MotorPromoCamera may remain active among all objects once the promotion is bought.
        Assert.DoesNotContain((System.Collections.Generic.IEnumerable<dynamic>)phone.Call("UnityEngine.EngineDriver", "AllObjects"),
            go => go.name == "MotorPromoCamera" && (bool)go.activeSelf);
        phone.Dispose();
    }
}
