// The menu scene: the UI (kept across scenes by GameDataManager), the garage and the managers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Build;

partial class MenuScene
{
    /// <summary>
    /// The UI root; every object Build creates sits beneath it, and GameDataManager holds it
    /// through its UI field.
    /// </summary>
    GameObject ui;
    GameObject menus;
    GameObject dialogs;
    /// <summary>
    /// For each menu, the objects MenuRootController is given for it: index 0 is the menu's own
    /// panel, made by Items on first request, and any objects added by Shared follow it.
    /// </summary>
    readonly Dictionary<MenuType, List<GameObject>> menuItems = new Dictionary<MenuType, List<GameObject>>();
    /// <summary>
    /// One panel per dialog type, made on first request by Dialog and reused on every later
    /// request.
    /// </summary>
    readonly Dictionary<DialogType, GameObject> dialogPanels = new Dictionary<DialogType, GameObject>();
    MenuRootController menuRoot;
    DialogRootController dialogRoot;
    MotorShowController motorShow;
    StoreBoardController store;
    StartButton startButton;

    // The menu's objects all live under the UI root, which GameDataManager keeps across scenes: loading the
    // menu again after a race finds it and makes no second copy; only its garage comes back into view, with
    // the garage's camera, which the level's loading turned off.
    public void Build()
    {
        // A second Build finds the kept garage by name and only reactivates it and its camera;
        // First, unlike FirstOrDefault, throws if no object is named GarageCamera.
        GameObject kept = EngineDriver.AllObjects().FirstOrDefault(go => go.name == "Garage");
        if (kept != null)
        {
            kept.SetActive(true);
            EngineDriver.AllObjects().First(go => go.name == "GarageCamera").SetActive(true);
            return;
        }
        ui = Obj("UI");
        ui.layer = MENU;
        var dataManager = Add<GameDataManager>("GameDataManager", ui);
        var billing = Add<BillingManager>(com.evlero.billing.BillingManager.receiver, ui);
        dataManager.billingManager = billing;
        dataManager.UI = ui;
        var camera = Add<UICamera>("UICamera", ui);
        camera.tag = "UICamera";
        // Layer masks set one bit per layer index: index n gives 1 << n, so index 3 gives 8; here
        // the UI camera's event mask holds only the MENU layer.
        camera.eventReceiverMask = 1 << MENU;
        menuRoot = Add<MenuRootController>("MenuRoot", ui);
        menuRoot.tag = "MenuRoot";
        menuRoot.NGUICamera = camera;
        menuRoot.ClickLayer = 1 << MENU;
        menuRoot.UnClickLayer = 1 << ROAD;
        dialogRoot = Add<DialogRootController>("DialogRoot", ui);
        dialogRoot.NGUICamera = camera;
        dialogRoot.MenuLayer = 1 << MENU;
        dialogRoot.DialogLayer = 1 << DIALOG;
        menus = Obj("Menus", ui);
        dialogs = Obj("Dialogs", ui);
        dialogs.layer = DIALOG;
        // The waiting dialog goes on ROAD, the layer the menu root holds as UnClickLayer, rather
        // than on MENU.
        Add<WaitingDialog>("WaitingDialog", ui).gameObject.layer = ROAD;

        // Order matters where one step reads what another filled: Controllers sets menuRoot's
        // weaponController, propInfo and missionController, which SharedButtons and
        // MissionsSettingsLottery read, and every step must finish before the container arrays
        // below are built from menuItems and dialogPanels.
        GarageModels();
        Controllers(billing);
        SharedButtons();
        TopBoard();
        Menu(MenuType.MAIN);
        StartDialogs();
        GarageMenus();
        GarageDialogs();
        Store();
        Seasons();
        LevelInfoMenu();
        Weapons();
        Props();
        MissionsSettingsLottery();
        Race();
        Guide();
        Online();

        // Every MenuType but NONE gets a container; a type no step touched still gets one, because
        // Items makes its panel on demand, so its items are that lone panel.
        menuRoot.Menus = Enum.GetValues(typeof(MenuType)).Cast<MenuType>().Where(t => t != MenuType.NONE)
            .Select(t => new MenuContainer { type = t, menuItems = Items(t).ToArray() }).ToArray();
        // Each dialog container holds exactly one item, the type's panel, made here if no earlier
        // step asked for it.
        dialogRoot.Dialogs = Enum.GetValues(typeof(DialogType)).Cast<DialogType>().Where(t => t != DialogType.None)
            .Select(t => new DialogContainer { type = t, dialogItems = new[] { Dialog(t) } }).ToArray();

        var uiManager = Add<MenuUIManager>("MenuUIManager", ui);
        uiManager.menuRoot = menuRoot;
        uiManager.dialogRoot = dialogRoot;
        uiManager.loadRoot = Obj("Loading", ui);
        Sounds();
        var competition = Add<CompetitionController>("CompetitionController", ui);
        competition.compLevelData = competitionLevel;
        // An empty array, not null, so the controller starts with no exchange rewards.
        competition.exchangeRewardsArray = new int[0];
        Add<NoticeController>("NoticeController", ui);
    }

    // The items a menu shows; the first is its own panel.
    List<GameObject> Items(MenuType type)
    {
        // Looks up the list, creating it with the panel as sole item on first use; the panel is
        // named after the enum value, so MenuType.STORE gives STORE, and sits under Menus.
        List<GameObject> items;
        if (!menuItems.TryGetValue(type, out items))
        {
            items = new List<GameObject> { Obj(type.ToString(), menus, false) };
            menuItems[type] = items;
        }
        return items;
    }

    GameObject Menu(MenuType type)
    {
        return Items(type)[0];
    }

    // An object shown by several menus.
    GameObject Shared(string name, params MenuType[] types)
    {
        // One object is made under Menus and appended to each listed menu's items after that
        // menu's panel; listing a type twice would add it twice.
        GameObject go = Obj(name, menus, false);
        foreach (MenuType type in types)
            Items(type).Add(go);
        return go;
    }

    GameObject Dialog(DialogType type)
    {
        GameObject dialog;
        if (!dialogPanels.TryGetValue(type, out dialog))
        {
            // Named after the type with a Dialog suffix: DialogType.Exit gives ExitDialog.
            dialog = Obj(type + "Dialog", dialogs, false);
            dialogPanels[type] = dialog;
        }
        return dialog;
    }

    // The components MenuRootController.Start initialises.
    void Controllers(BillingManager billing)
    {
        // All these controllers share one Controllers object; MenuRootController holds each, and
        // some hold each other, so propInfo is given weaponController only after that exists.
        GameObject controllers = Obj("Controllers", ui);
        menuRoot.guideController = controllers.AddComponent<GuideShowController>();
        menuRoot.guideExeMessage = controllers.AddComponent<GuideExeMessage>();
        menuRoot.buyQueue = controllers.AddComponent<DiamondBuyQueue>();
        menuRoot.buyQueue.motorController = motorShow;
        menuRoot.weaponController = controllers.AddComponent<WeaponSelectController>();
        menuRoot.missionController = controllers.AddComponent<AllMissionsController>();
        menuRoot.propInfo = controllers.AddComponent<PropSelectedInfo>();
        menuRoot.propInfo.weaponController = menuRoot.weaponController;

        // Menu(STORE) makes the STORE panel here, before the Store step runs, and the store board
        // controller lives on that panel.
        GameObject storePanel = Menu(MenuType.STORE);
        store = storePanel.AddComponent<StoreBoardController>();
        store.rootController = menuRoot;
        // Four toggles, one per tab name in the same order: index 0 is DiamondTab, index 3 is
        // MotorTab.
        store.toggles = new UIToggle[4];
        string[] tabs = { "DiamondTab", "GoldTab", "SpreeTab", "MotorTab" };
        for (int i = 0; i < tabs.Length; i++)
            store.toggles[i] = Add<UIToggle>(tabs[i], storePanel);
        menuRoot.storeController = store;
        // The one store controller is shared by the menu root, the buy queue, billing and, below,
        // the motor promo, so it must exist before motorPromo is wired.
        menuRoot.buyQueue.storeController = store;
        billing.storeBoard = store;

        menuRoot.motorPromo = controllers.AddComponent<MotorPromo>();
        menuRoot.motorPromo.motorController = motorShow;
        menuRoot.motorPromo.storeController = store;
    }

    // The start and back buttons that several menus share.
    void SharedButtons()
    {
        // One start button shared by six menus; its UIButton is kept on the StartButton script as
        // well.
        GameObject start = Shared("StartButton", MenuType.MAIN, MenuType.GARAGE, MenuType.MOTOR_UPDATE, MenuType.LEVEL_INFO, MenuType.PROP, MenuType.COMPETITIONSELECTMOTOR);
        startButton = start.AddComponent<StartButton>();
        startButton.rootController = menuRoot;
        startButton.motorController = motorShow;
        startButton.weaponController = menuRoot.weaponController;
        startButton.uiButton = start.AddComponent<UIButton>();
        startButton.sideLight = Sprite("StartLight", start, "Button_Light").gameObject;

        // && binds tighter than ||, so a type gets a back button if it is before START_LOAD and
        // neither NONE nor MAIN, or after BACK_LOAD and not END_COMP, or is GAME_OPTION; types
        // from START_LOAD to BACK_LOAD get none unless they are GAME_OPTION.
        MenuType[] withBack = Enum.GetValues(typeof(MenuType)).Cast<MenuType>()
            .Where(t => t < MenuType.START_LOAD && t != MenuType.NONE && t != MenuType.MAIN || t > MenuType.BACK_LOAD && t != MenuType.END_COMP || t == MenuType.GAME_OPTION).ToArray();
        GameObject back = Shared("BackButton", withBack);
        var backButton = back.AddComponent<BackButton>();
        back.AddComponent<UIButton>();
        backButton.rootController = menuRoot;
        backButton.motorController = motorShow;
        backButton.mainIcon = Sprite("MainIcon", back, "Icon_Main").gameObject;
    }

    TopBoardController topBoard;

    void TopBoard()
    {
        // The board is kept in the topBoard field as well as in the local.
        var top = topBoard = Add<TopBoardController>("TopBoard", ui);
        top.rootController = menuRoot;
        top.gold = Obj("Gold", top.gameObject);
        top.goldLabel = Label("GoldLabel", top.gold);
        top.diamond = Obj("Diamond", top.gameObject);
        top.diamondLabel = Label("DiamondLabel", top.diamond);
        top.star = Obj("Star", top.gameObject);
        top.starLabel = Label("StarLabel", top.star);
        top.backGround = Obj("TopBackground", top.gameObject);
    }

    // The dialogs of the start: the first-time guide tip, the week's sign-in, leaving, and the offers.
    void StartDialogs()
    {
        GameObject rewardDialog = Dialog(DialogType.Reward);
        var reward = rewardDialog.AddComponent<RewardDialog>();
        reward.title = Label("RewardTitle", rewardDialog);
        reward.count = Label("RewardLoginCount", rewardDialog);
        // Seven sign-in days, so Inspector's daily reward arrays need at least seven entries;
        // dayCount is one-based, so i = 0 is day 1 and its object is RewardDay1.
        for (int i = 0; i < 7; i++)
        {
            GameObject dayObject = Obj("RewardDay" + (i + 1), rewardDialog);
            var day = dayObject.AddComponent<RewardReceiveButon>();
            day.dayCount = i + 1;
            day.rewardCount = Inspector.dailyRewardCounts[i];
            day.rewardType = Inspector.dailyRewardTypes[i];
            day.dayLabel = Label("DayLabel", dayObject);
            day.rewardLabel = Label("RewardLabel", dayObject);
            // Gold rewards get the gold icon; any other reward type gets the gem icon.
            day.icon = Sprite("Icon", dayObject, day.rewardType == DailyRewardType.Gold ? "Icon_Gold" : "Icon_Gem");
            day.todayBG = Sprite("TodayBG", dayObject, "Reward_Today");
            day.otherBG = Sprite("OtherBG", dayObject, "Reward_Other");
            day.receviedLabel = Sprite("Received", dayObject, "Reward_Received");
            day.receviedButton = dayObject.AddComponent<UIButton>();
            // The close handler is added to onClick before ReceviedReward, so it comes first in
            // the list.
            day.receviedButton.onClick.Add(On(dialogRoot, "CloseDialog"));
            day.receviedButton.onClick.Add(On(day, "ReceviedReward"));
        }

        GameObject exit = Dialog(DialogType.Exit);
        Button("ExitConfirmButton", exit, On(dialogRoot, "ExitGame"));
        Button("ExitCancelButton", exit, On(dialogRoot, "CloseDialog"));

        Button("BuyFailCloseButton", Dialog(DialogType.BuyFail), On(dialogRoot, "CloseDialog"));

        GameObject success = Dialog(DialogType.BuySuccess);
        var successDialog = success.AddComponent<BuySuccessDialog>();
        successDialog.tips = Obj("SuccessTips", success);
        successDialog.tipsLabel = Label("SuccessTipsLabel", successDialog.tips);
        successDialog.showLabel = Label("SuccessLabel", success);
        Button("BuySuccessCloseButton", success, On(dialogRoot, "CloseDialog"));
        // The dialog root keeps the success dialog so it can reach it directly.
        dialogRoot.successDialog = successDialog;
    }

    void Sounds()
    {
        var sound = Add<SoundManager>("SoundManager", ui);
        sound.audioListner = sound.gameObject.AddComponent<AudioListener>();
        sound.MenuBackGroundMusic = Add<AudioSource>("MenuMusic", sound.gameObject);
        sound.GameBackGroundMusic = Add<AudioSource>("GameMusic", sound.gameObject);
        // Reflection fills SoundManager's public fields: each AudioClip field gets a clip named
        // after the field, each AudioClip[] field a one-element array holding such a clip; fields
        // of other types, such as the listener and sources set above, are left as they are.
        foreach (var field in typeof(SoundManager).GetFields())
        {
            if (field.FieldType == typeof(AudioClip))
                field.SetValue(sound, new AudioClip { name = field.Name });
            else if (field.FieldType == typeof(AudioClip[]))
                field.SetValue(sound, new[] { new AudioClip { name = field.Name } });
        }
    }
}
