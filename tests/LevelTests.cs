// Seasons and levels, unlocking them, weapons and props: everything chosen before a race.
using Xunit;

/// <summary>
/// Covers the screens before a race: season and level info, unlocking levels and seasons with stars
/// or diamonds, buying and selecting weapons, and buying props.
/// </summary>
public class LevelTests : GameTest
{
    // From the main menu to the props of level 1-1 with motor 0 (entry leaves the garage on motor 9).
    static void ToProps(Phone phone)
    {
        // Level select, level 1-1, then its start button leads to the motor choice.
        phone.Do("tap StartButton", "tap Level1-1", "tap StartButton");
        // Each right-to-left drag from x 600 to 300 moves on one motor. Two of them go from motor
        // 9 to motor 0, so changing the count picks a different motor.
        for (int i = 0; i < 2; i++)
            phone.Do("press MotorViewButton", "drag 600 300 300 300", "release MotorViewButton");
        // This start tap leaves the motor choice for the props screen, and wait 1 lets that screen
        // open.
        phone.Do("tap StartButton", "wait 1");
    }

    [Fact]
    public void ChoosingALevelShowsItsInfo()
    {
        // Level 1-1 is saved as ranked second with a 95.5-second record, and the info screen must
        // show both.
        Phone phone = Returning(save =>
        {
            save.seasonDatas[0].checkpointDatas[0].playerRank = 2;
            save.seasonDatas[0].checkpointDatas[0].recordTime = 95.5f;
        });
        string seasons = phone.Do("tap StartButton", "wait 1", "show");
        Assert.Contains("menu: LEVEL", seasons);
        Assert.Contains("label SeasonName: 赛季一：新手上路", seasons);
        // Level 1-2 starts locked behind 3 stars. The colour tags are part of the expected label
        // text.
        Assert.Contains("label Level1-2/LockBottom/LockLabel: 需要[FFF000]3[-]颗星以解锁", seasons);
        Assert.Contains("label SeasonName: 赛季二：城市飙车", phone.Do("tap SeasonRightButton", "show"));
        // Back to season one, so that Level1-1 is on screen for the next tap.
        phone.Do("tap SeasonLeftButton");

        string info = phone.Do("tap Level1-1", "wait 1", "show");
        Assert.Contains("menu: LEVEL_INFO", info);
        Assert.Contains("label LevelName: 跨海大桥1", info);
        Assert.Contains("label LevelType: 经典竞速", info);
        Assert.Contains("label LapCount: 圈数 [FFFF00]2[-]", info);
        Assert.Contains("label PlayerCount: 车手数 [FFFF00]6[-]", info);
        Assert.Contains("label Task1/TaskLabel: 获得金币x[00FF00]50[-]", info);
        Assert.Contains("label BestRank: 第二名", info);
        // Second place earns two stars: RankStar2 shows and RankStar3 does not.
        Assert.Contains("sprite RankStar2: Star", info);
        Assert.DoesNotContain("RankStar3", info);
        // 95.5 seconds is formatted as minutes:seconds.milliseconds, which gives 01:35.500.
        Assert.Contains("label RecordTime: 最佳记录 [FFFF00]01:35.500[-]", info);
        // Leaving and reopening the level info must show the same rank.
        Assert.Contains("label BestRank: 第二名", phone.Do("tap BackButton", "tap Level1-1", "wait 1", "show"));
        phone.Dispose();
    }

    [Fact]
    public void ALockedLevelOpensWithDiamondsAndCannotBeStartedBefore()
    {
        // 50 diamonds is more than the 10 the unlock costs.
        Phone phone = Returning(save => save.diamond = 50);
        string locked = phone.Do("tap StartButton", "tap Level1-2", "show");
        Assert.Contains("button StartButton: disabled", locked);
        // A tap on a disabled button is answered with "takes no tap" instead of an action.
        Assert.Contains("StartButton takes no tap", phone.Do("tap StartButton"));
        Assert.Contains("label UnLockLevelButton/CostLabel: 10", locked);

        // The wait lets the unlock finish before the start button is checked.
        string open = phone.Do("tap UnLockLevelButton", "wait 2", "show");
        Assert.Contains("button StartButton: enabled", open);
        // 50 − 10 = 40 diamonds remain after the unlock.
        Assert.Equal(40, (int)phone.Get("GameData", "diamondCount"));
        dynamic seasons = phone.Get("GameData", "seasonDatas");
        Assert.False((bool)seasons[0].levelDatas[1].isLock);
        // The save's checkpointDatas[1] of season 0 is the same level 1-2 that GameData holds as
        // levelDatas[1].
        Assert.False((bool)Saved("seasonDatas")[0]["checkpointDatas"][1]["isLock"]);
        phone.Dispose();
    }

    [Fact]
    public void StarsOpenLevelsAndSeasonsOnceEnough()
    {
        // Six levels of season one are unlocked and each is ranked first. At three stars each,
        // that gives the 6 × 3 = 18 stars checked below.
        Phone phone = Returning(save =>
        {
            for (int i = 0; i < 6; i++)
            {
                save.seasonDatas[0].checkpointDatas[i].isLock = false;
                save.seasonDatas[0].checkpointDatas[i].playerRank = 1;
            }
        });
        string seasons = phone.Do("tap StartButton", "tap SeasonRightButton", "wait 1", "show");
        Assert.Contains("label StarLabel: 18", seasons);
        // 18 stars open season two and its first level, but not level 2-2 and not season three.
        Assert.DoesNotContain("Season2/LockInfo", seasons);
        Assert.DoesNotContain("Level2-1/LockTag", seasons);
        Assert.Contains("sprite Level2-2/LockTag: Icon_Lock", seasons);
        dynamic data = phone.Get("GameData", "seasonDatas");
        Assert.False((bool)data[1].isLock);
        Assert.True((bool)data[2].isLock);
        phone.Dispose();
    }

    [Fact]
    public void ASeasonBoughtWithoutEnoughDiamondsIsBoughtOnceTheyArrive()
    {
        // 10 diamonds is not enough for the season, so the deficiency dialog opens first.
        Phone phone = Returning(save => save.diamond = 10);
        phone.Do("tap StartButton", "tap SeasonRightButton");
        Assert.Contains("dialog: DiamondDeficiency", phone.Do("tap UnLockSeasonButton", "show"));
        // The deficiency dialog's buy button leads to the shop, and the two promotion dialogs that
        // appear on the way are closed.
        phone.Do("tap DiamondDeficiencyBuyButton", "tap MotorPromoCloseButton", "tap BigSpreeCloseButton");

        // With answerPaid on, the 10-yuan diamond pack below is granted, and the season purchase
        // that was waiting comes back as a confirm dialog.
        phone.Set("com.evlero.billing.BillingManager", "answerPaid", true);
        string confirm = phone.Do("tap Diamond10Yuan", "show");
        Assert.Contains("menu: LEVEL", confirm);
        Assert.Contains("dialog: Confirm", confirm);
        Assert.Contains("label ConfirmInfo: 解锁赛季“城市飙车”？", confirm);
        phone.Do("tap ConfirmOKButton", "wait 2");
        dynamic seasons = phone.Get("GameData", "seasonDatas");
        Assert.False((bool)seasons[1].isLock);
        Assert.False((bool)seasons[1].levelDatas[0].isLock);
        // 90 diamonds remain after the pack is added and the season price is taken.
        Assert.Equal(90, (int)phone.Get("GameData", "diamondCount"));
        phone.Dispose();
    }

    [Fact]
    public void BuyingAWeaponSelectsIt()
    {
        // 1500 gold buys the bat for 1000 and leaves 500, but 5 diamonds are too few for the
        // cactus.
        Phone phone = Returning(save => { save.gold = 1500; save.diamond = 5; });
        ToProps(phone);
        phone.Do("tap WeaponButton");
        string weapons = phone.Do("tap BatBuyButton", "wait 1", "show");
        Assert.Contains("label BatWeapon/Count: 1", weapons);
        Assert.Contains("sprite BatWeapon/SelectedTag: Tag_Selected", weapons);
        Assert.DoesNotContain("BootsWeapon/SelectedTag", weapons);
        Assert.Equal(500, (int)phone.Get("GameData", "goldCount"));
        // Buying the bat also selects it, which sets weaponShowIndex to 1.
        Assert.Equal(1, (int)phone.Get("GameData", "weaponShowIndex"));

        // Tapping the chain's select button opens the gold spree dialog and does not select the
        // chain.
        Assert.Contains("dialog: GoldSpree", phone.Do("tap ChainSelectButton", "show"));
        phone.Do("tap GoldSpreeCloseButton");
        Assert.Contains("dialog: DiamondDeficiency", phone.Do("tap CactusBuyButton", "show"));
        phone.Do("tap DiamondDeficiencyCloseButton", "tap BootsSelectButton", "tap BackButton");
        // After leaving the weapon screen, the weapon button shows the boots, the last weapon
        // selected.
        Assert.Contains("sprite WeaponButton: Icon_Weapon_Boots_Small", phone.Do("show"));
        phone.Dispose();
    }

    [Fact]
    public void PropsAreFreeTheFirstTimeThenBoughtAndTheRandomOneIsKeptForTheNextRace()
    {
        // With 600 gold, the first start sprint is free and the second costs 500, leaving 100.
        // With 5 diamonds, the first missile is free and the second takes all 5. A third start
        // sprint cannot be paid for, so the gold spree opens.
        Phone phone = Returning(save => { save.gold = 600; save.diamond = 5; });
        ToProps(phone);
        phone.Do("tap StartSprintBuyButton", "tap StartSprintBuyButton");
        string props = phone.Do("wait 1", "show");
        Assert.Contains("label StartSprintProp/NumTag/Num: 2", props);
        // With the free one used, the button now reads as a purchase.
        Assert.Contains("label StartSprintBuyButton/Buy: 购买", props);
        Assert.Equal(100, (int)phone.Get("GameData", "goldCount"));
        phone.Do("tap MissileBuyButton", "tap MissileBuyButton");
        Assert.Equal(0, (int)phone.Get("GameData", "diamondCount"));
        Assert.Contains("dialog: GoldSpree", phone.Do("tap StartSprintBuyButton", "show"));
        phone.Do("tap GoldSpreeCloseButton");

        // The roll picks a random prop and keeps both the prop and its index for the next race.
        string random = phone.Do("tap RollBuyButton", "show");
        Assert.Contains("label RandomInfo: ", random);
        Assert.NotNull(phone.Get("GameData", "randomProp"));
        int kept = (int)phone.Get("GameData", "randomPropIndex");
        Assert.True(kept >= 0);

        // the race's start (LevelLoad) takes the props and uses the random one up; a random start sprint
        // stands in for a bought one
        bool randomSprint = ((dynamic)phone.Get("GameData", "randomProp")).type.ToString() == "StartSprint";
        // Calling InitSeletedProps directly runs the hand-over to the race without loading one.
        dynamic selected = phone.Get("PropSelectedInfo", "instance");
        selected.InitSeletedProps();
        Assert.True((bool)selected.isStartSprint);
        // An index of −1 marks the random prop as used up.
        Assert.Equal(-1, (int)phone.Get("GameData", "randomPropIndex"));
        dynamic propDatas = phone.Get("GameData", "propDatas");
        // propDatas[1] is the start sprint. The 2 bought drop to 1 when one is taken, or stay at 2
        // when the random start sprint is used in its place.
        Assert.Equal(randomSprint ? 2 : 1, (int)propDatas[1].propCount);
        phone.Dispose();
    }
}
