// Missions, settings and the lottery: the MISSION menu over the add-up and daily missions, the OPTION
// and GAME_OPTION menus with the settings, and the LOTTERY menu with its draws and prizes.
using UnityEngine;
using static Build;

partial class MenuScene
{
    /// <summary>
    /// Runs after Controllers in Build, because MissionMenus reads menuRoot.missionController and
    /// propInfo and LotteryMenu reads menuRoot.weaponController, all set there.
    /// </summary>
    void MissionsSettingsLottery()
    {
        MissionMenus();
        OptionMenus();
        LotteryMenu();
    }

    void MissionMenus()
    {
        AllMissionsController missions = menuRoot.missionController;
        // The mission data components sit under a Missions child of the mission controller's own
        // object.
        GameObject data = Obj("Missions", missions.gameObject);
        // Add-up data is sized by GameData.missionCount; entry i is what Inspector.Mission returns
        // for a new component named AddUp i, the Add_Up type and index i.
        missions.addUpMissions = new MissionData[GameData.missionCount];
        for (int i = 0; i < GameData.missionCount; i++)
            missions.addUpMissions[i] = Inspector.Mission(Add<MissionData>("AddUp" + i, data), MissionType.Add_Up, i);
        missions.dailyMissions = Add<DailyMissions>("DailyMissions", data);
        // The daily pool holds allDailyMissionCount entries, while the MISSION menu below makes
        // only dailyMissionCount daily rows.
        missions.dailyMissions.dailyMissionDatas = new MissionData[GameData.allDailyMissionCount];
        for (int i = 0; i < GameData.allDailyMissionCount; i++)
            missions.dailyMissions.dailyMissionDatas[i] = Inspector.Mission(Add<MissionData>("Daily" + i, data), MissionType.Daily, i);

        // The mission button sits on the MAIN panel; its count label is a child of the tip sprite,
        // so deactivating the tip also hides the count.
        var button = Add<MissionButton>("MissionButton", Menu(MenuType.MAIN));
        button.gameObject.AddComponent<UIButton>();
        button.rootController = menuRoot;
        button.missionController = missions;
        button.tipTag = Sprite("MissionTip", button.gameObject, "Tip_Count").gameObject;
        button.countLabel = Label("MissionCount", button.tipTag);

        GameObject menu = Menu(MenuType.MISSION);
        // Add-up rows hold their MissionData directly: row i shows addUpMissions[i].
        for (int i = 0; i < GameData.missionCount; i++)
            MissionRow("AddUpMission" + i, menu).missionData = missions.addUpMissions[i];
        // Daily rows get no MissionData here; each gets the shared DailyMissions object and its
        // own index i instead.
        for (int i = 0; i < GameData.dailyMissionCount; i++)
        {
            MissionShowController row = MissionRow("DailyMission" + i, menu);
            row.dailyMissions = missions.dailyMissions;
            row.missionIndex = i;
        }
    }

    MissionShowController MissionRow(string name, GameObject menu)
    {
        // Builds one row with its labels, reward icon, a progress slider whose label is its child,
        // and a receive button whose click calls ReceiveReward on this same row; every row shares
        // the menu root's propInfo.
        var row = Add<MissionShowController>(name, menu);
        GameObject go = row.gameObject;
        row.nameLabel = Label("Name", go);
        row.typeLabel = Label("Type", go);
        row.descriptionLabel = Label("Description", go);
        row.iconSprite = Sprite("RewardIcon", go);
        row.rewardCountLabel = Label("RewardCount", go);
        row.progressSlider = Add<UISlider>("Progress", go);
        row.progressLabel = Label("ProgressLabel", row.progressSlider.gameObject);
        row.receivedButton = Button("ReceiveButton", go, On(row, "ReceiveReward"));
        row.receivedButtonGO = row.receivedButton.gameObject;
        row.receivedLabel = Label("ReceiveLabel", row.receivedButtonGO, "领取");
        row.propSelectedInfo = menuRoot.propInfo;
        return row;
    }

    void OptionMenus()
    {
        // One option button is shared by MAIN and PAUSE, and one Settings object by OPTION and
        // GAME_OPTION, so both menus show the same toggles and dial.
        GameObject optionButton = Shared("OptionButton", MenuType.MAIN, MenuType.PAUSE);
        optionButton.AddComponent<OptionButton>().rootController = menuRoot;
        optionButton.AddComponent<UIButton>();
        GameObject settings = Shared("Settings", MenuType.OPTION, MenuType.GAME_OPTION);
        // Each toggle script gets a UIToggle added on its own object.
        var music = Add<MusicToggleButton>("MusicToggle", settings);
        music.toggle = music.gameObject.AddComponent<UIToggle>();
        var effect = Add<EffectToggleButton>("EffectToggle", settings);
        effect.toggle = effect.gameObject.AddComponent<UIToggle>();
        var shock = Add<ShockToggleButton>("ShockToggle", settings);
        shock.toggle = shock.gameObject.AddComponent<UIToggle>();
        var mode = Add<ModeToggleButton>("ModeToggle", settings);
        mode.toggle = mode.gameObject.AddComponent<UIToggle>();
        var autoAttack = Add<AutoAttackToggleButton>("AutoAttackToggle", settings);
        autoAttack.toggle = autoAttack.gameObject.AddComponent<UIToggle>();

        // the dial: a press on its collider (seen through the UI camera) turns it
        var dial = Add<SensitivityTurnButton>("SensitivityDial", settings);
        // The dial sits at (640, 360) in its parent's space with a 200 by 200 collider centred on
        // it, so at unit scale presses up to 100 units either way of that point hit it.
        dial.transform.localPosition = new Vector3(640, 360, 0);
        dial.gameObject.AddComponent<BoxCollider>().size = new Vector3(200, 200, 1);
        // The Camera the dial uses is added to the object that holds the NGUI UICamera.
        dial.uiCamera = menuRoot.NGUICamera.gameObject.AddComponent<Camera>();
        dial.spt = Sprite("SensitivityFill", dial.gameObject, "Dial_Fill");
        dial.label = Label("SensitivityLabel", dial.gameObject);
        dial.lightGO = Sprite("SensitivityLight", dial.gameObject, "Dial_Light").gameObject;

        GameObject option = Menu(MenuType.OPTION);
        var noTips = Add<UpdateTipNoSeeButton>("UpdateTipNoSeeButton", option);
        noTips.gameObject.AddComponent<UIButton>();
        noTips.tipTag = Sprite("UpdateTipTag", noTips.gameObject, "Tag_Check").gameObject;
        Add<FeedBackButton>("FeedBackButton", option).gameObject.AddComponent<UIButton>();
    }

    void LotteryMenu()
    {
        GameObject menu = Menu(MenuType.LOTTERY);
        var board = menu.AddComponent<LotteryBoardController>();
        board.rootController = menuRoot;
        // The tabs run Diamond then Gold, while the draw buttons below run Gold then Diamond.
        board.toggles = new[] { Add<UIToggle>("DiamondLotteryTab", menu), Add<UIToggle>("GoldLotteryTab", menu) };
        // The weapon controller keeps the lottery board.
        menuRoot.weaponController.lotteryController = board;

        var panel = Add<UIPanel>("LotteryPrizes", menu);
        var scrollView = panel.gameObject.AddComponent<UIScrollView>();
        var scrollBar = Add<UIScrollBar>("LotteryScrollBar", menu);
        // The prize and item arrays are made empty here and handed by reference to every draw
        // button, so the draws see the prizes the second loop fills in later.
        var prizes = new LotteryData[Inspector.prizeNames.Length];
        var items = new GameObject[prizes.Length];
        // One draw button per Inspector.lotteryCosts entry; drawNames, lotteryCostTypes and
        // lotteryCounts need at least as many entries.
        var draws = new LotteryStartButton[Inspector.lotteryCosts.Length];
        string[] drawNames = { "GoldLotteryButton", "DiamondLotteryButton" };
        for (int i = 0; i < draws.Length; i++)
        {
            draws[i] = Add<LotteryStartButton>(drawNames[i], menu);
            draws[i].gameObject.AddComponent<UIButton>();
            draws[i].costType = Inspector.lotteryCostTypes[i];
            draws[i].costCount = Inspector.lotteryCosts[i];
            draws[i].lotteryCount = Inspector.lotteryCounts[i];
            draws[i].lotteryDatas = prizes;
            draws[i].PrizeItems = items;
            draws[i].scrollBar = scrollBar;
            draws[i].scrollView = scrollView;
            draws[i].costLabel = Label("CostLabel", draws[i].gameObject);
            draws[i].coinIcon = Sprite("CoinIcon", draws[i].gameObject, "Icon_Gold").gameObject;
            draws[i].diamondIcon = Sprite("DiamondIcon", draws[i].gameObject, "Icon_Gem").gameObject;
            draws[i].infoLabel = Label("InfoLabel", draws[i].gameObject);
        }
        for (int i = 0; i < prizes.Length; i++)
        {
            prizes[i] = Add<LotteryData>("Prize" + i, panel.gameObject);
            prizes[i].lotteryIndex = i;
            prizes[i].lotteryName = Inspector.prizeNames[i];
            prizes[i].type = Inspector.prizeTypes[i];
            prizes[i].lotteryCount = Inspector.prizeCounts[i];
            prizes[i].probabilities = Inspector.prizeWeights[i];
            items[i] = prizes[i].gameObject;
            // Prizes are 210 units apart on x: prize 0 at 0, prize 3 at 630.
            items[i].transform.localPosition = new Vector3(i * 210, 0, 0);

            var card = items[i].AddComponent<ItemLotteryAnimation>();
            card.fatherUIPanel = panel;
            card.PrizeBG = Sprite("PrizeBG", items[i], "Lottery_Card_Back").gameObject;
            card.Prize = Obj("Prize", items[i]);
            // Every card's reset target is the first draw button, so any prize needs at least one
            // draw button to exist.
            card.ResetTagert = draws[0].gameObject;
            var show = items[i].AddComponent<LotteryShowController>();
            show.lotteryData = prizes[i];
            // The name and count labels sit under the card's Prize child rather than on the card
            // itself.
            show.nameLabel = Label("Name", card.Prize);
            show.countLabel = Label("Count", card.Prize);
        }
    }
}
