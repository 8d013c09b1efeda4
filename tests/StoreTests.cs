// The store: gold for diamonds, money purchases through billing, gift codes.
using Xunit;

/// <summary>
/// Buys from the store as a returning player, from saves seeded with gold and diamonds. Store opens
/// the gold tab and closes the two offers that pop up on opening. Each test then checks the dialog
/// shown, GameData's amounts and, where the purchase is saved, the saved copy. Money purchases go
/// through billing, which answers unpaid until a test sets BillingManager.answerPaid. Gift codes
/// are typed into the exchange dialog.
/// </summary>
public class StoreTests : GameTest
{
    // The store on its gold tab, past the offers it shows on opening.
    static string Store(Phone phone)
    {
        // The screen is captured before the offers are closed, so the returned text is the store
        // as it first opens.
        string store = phone.Do("tap OpenGoldButton", "show");
        phone.Do("tap MotorPromoCloseButton", "tap BigSpreeCloseButton");
        return store;
    }

    [Fact]
    public void GoldIsBoughtWithDiamonds()
    {
        Phone phone = Returning(save => { save.gold = 1000; save.diamond = 60; });
        string store = Store(phone);
        Assert.Contains("menu: STORE", store);
        Assert.Contains("toggle GoldTab: on", store);
        Assert.Contains("label Gold50Diamond/BuyCount: x2200", phone.Do("show"));

        // 50 diamonds for 2200 gold: gold goes from 1000 to 3200, diamonds from 60 to 10, and the
        // saved gold follows.
        phone.Do("tap Gold50Diamond", "wait 1");
        Assert.Equal(3200, (int)phone.Get("GameData", "goldCount"));
        Assert.Equal(10, (int)phone.Get("GameData", "diamondCount"));
        Assert.Equal(3200, (int)Saved("gold"));
        // bought already, it is not offered again when diamonds arrive
        phone.Do("tap ExchangeButton", "type ExchangeCodeInput MOTO0302", "tap ExchangeOKButton");
        Assert.Contains("dialog: BuySuccess", phone.Do("show"));
        Assert.Contains("dialog: DiamondDeficiency", phone.Do("tap BuySuccessCloseButton", "tap Gold200Diamond", "show"));
        // The failed buy leaves gold at 3200.
        Assert.Equal(3200, (int)phone.Get("GameData", "goldCount"));
        phone.Dispose();
    }

    [Fact]
    public void MoneyPurchasesGoThroughBillingWhichAnswersUnpaid()
    {
        Phone phone = Returning(save => save.diamond = 5);
        Store(phone);
        Assert.Contains("dialog: BuyFail", phone.Do("tap Diamond10Yuan", "show"));
        phone.Do("tap BuyFailCloseButton", "tap FirstSpreeRow");
        Assert.Contains("dialog: BuyFail", phone.Do("tap FirstSpreeBuyButton", "show"));
        // The unpaid answer changes nothing: diamonds stay at 5 and season 1 stays locked.
        Assert.Equal(5, (int)phone.Get("GameData", "diamondCount"));
        dynamic seasons = phone.Get("GameData", "seasonDatas");
        Assert.True((bool)seasons[1].isLock);
        phone.Dispose();
    }

    [Fact]
    public void PaidPurchasesAddTheDiamondsTheGiftedMotorAndThePacksItems()
    {
        Phone phone = Returning(save => { save.gold = 1; save.diamond = 5; });
        Store(phone);
        // From here on, billing answers paid for every purchase.
        phone.Set("com.evlero.billing.BillingManager", "answerPaid", true);
        string success = phone.Do("tap Diamond4Yuan", "show");
        Assert.Contains("dialog: BuySuccess", success);
        Assert.Contains("label SuccessTipsLabel: 获赠赛车“铃木隼”", success);
        // Diamonds go from 5 to 45, and motor 3 is unlocked as the gift.
        Assert.Equal(45, (int)phone.Get("GameData", "diamondCount"));
        dynamic motors = phone.Get("GameData", "motorDatas");
        Assert.False((bool)motors[3].isLock);

        phone.Do("tap BuySuccessCloseButton", "tap FirstSpreeRow");
        string pack = phone.Do("tap FirstSpreeBuyButton", "show");
        Assert.Contains("dialog: SpreeSuccess", pack);
        Assert.Contains("label SpreeSuccessTipsLabel: 成功解锁第二、三章节!", pack);
        // The pack raises diamonds from 45 to 144, sets gold to 5000 and unlocks seasons 1 and 2,
        // while season 3 stays locked.
        Assert.Equal(144, (int)phone.Get("GameData", "diamondCount"));
        Assert.Equal(5000, (int)phone.Get("GameData", "goldCount"));
        dynamic seasons = phone.Get("GameData", "seasonDatas");
        Assert.False((bool)seasons[1].isLock);
        Assert.False((bool)seasons[2].isLock);
        Assert.True((bool)seasons[3].isLock);
        dynamic props = phone.Get("GameData", "propDatas");
        Assert.Equal(10, (int)props[6].propCount);
        // Once bought, the first pack's button is gone from the screen shown after leaving the
        // store.
        Assert.DoesNotContain("FirstSpreeButton", phone.Do("tap SpreeSuccessCloseButton", "tap BackButton", "show"));
        phone.Dispose();
    }

    [Fact]
    public void AGiftCodeGivesItsPackOnce()
    {
        Phone phone = Returning(save => save.diamond = 5);
        Store(phone);
        phone.Do("tap ExchangeButton", "type ExchangeCodeInput MOTO0302", "tap ExchangeOKButton");
        string success = phone.Do("show");
        Assert.Contains("label SuccessLabel: 成功领取“10元钻石”补偿礼包！", success);
        // The code adds 110 diamonds: 5 becomes 115.
        Assert.Equal(115, (int)phone.Get("GameData", "diamondCount"));

        phone.Do("tap BuySuccessCloseButton", "tap ExchangeButton", "type ExchangeCodeInput MOTO0302");
        string used = phone.Do("tap ExchangeOKButton", "show");
        // A used code keeps the input dialog open with an error. An unknown code errors too, and
        // diamonds stay at 115.
        Assert.Contains("dialog: ExchangeInput", used);
        Assert.Contains("label ExchangeError: 兑换码无效", used);
        Assert.Contains("label ExchangeError", phone.Do("type ExchangeCodeInput NOSUCH01", "tap ExchangeOKButton", "show"));
        Assert.Equal(115, (int)phone.Get("GameData", "diamondCount"));
        phone.Dispose();
    }
}
