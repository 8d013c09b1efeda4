// The game's scenes and prefabs as the Unity editor held them: only the objects, components and
// inspector values the scripts use; art is a blank placeholder (a sprite name, an empty AudioClip).
using System;
using System.Collections.Generic;
using UnityEngine;
using static Build;

static partial class Scenes
{
    public static void Register()
    {
        Layers();
        EngineDriver.RegisterScene("Logo", Logo);
        EngineDriver.RegisterScene("Menu", () => new MenuScene().Build());
        foreach (MotorType type in Enum.GetValues(typeof(MotorType)))
            EngineDriver.RegisterPrefab(type.ToString(), () => new GameObject("Model"));
    }

    static void Logo()
    {
        GameObject root = Obj("LogoUI");
        Add<UICamera>("Camera", root);
        GameObject login = Obj("ClientLogin");
        login.AddComponent<InterfaceForServer>();
        var client = login.AddComponent<Client.ClientLogin>();
        client.logoController = Add<LogoController>("LogoController");
        client.ProgressBar = Obj("ProgressBar", root, false);
        client.NoConnectTip = Obj("NoConnectTip", root, false);
        Button("RetryButton", client.NoConnectTip, On(client, "TryLogin"));
        Button("ContinueButton", client.NoConnectTip, On(client, "ContinueEnter"));
        var title = Add<TitleController>("Title", root);
        title.titleSprite = Sprite("TitleSprite", title.gameObject);
        title.titleLabel = Label("TitleLabel", title.gameObject);
        title.notice = Obj("Notice", root);
        title.loading = Obj("Loading", root);
        title.logoController = client.logoController;
        Add<UmengManager>("UmengManager");
        Add<GameAnalytics>("GameAnalytics");
    }
}

// The menu scene: the UI (kept across scenes by GameDataManager), the garage and the managers.
partial class MenuScene
{
    GameObject ui;
    GameObject menus;
    GameObject dialogs;
    readonly List<MenuContainer> menuContainers = new List<MenuContainer>();
    readonly List<DialogContainer> dialogContainers = new List<DialogContainer>();
    MenuRootController menuRoot;
    DialogRootController dialogRoot;
    MotorShowController motorShow;
    StoreBoardController store;

    public void Build()
    {
        var dataManager = Add<GameDataManager>("GameDataManager");
        var billing = Add<BillingManager>(com.evlero.billing.BillingManager.receiver);
        dataManager.billingManager = billing;
        ui = Obj("UI");
        ui.layer = MENU;
        dataManager.UI = ui;
        var camera = Add<UICamera>("UICamera", ui);
        camera.tag = "UICamera";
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
        Add<WaitingDialog>("WaitingDialog", ui).gameObject.layer = ROAD;

        Garage();
        Controllers(billing);
        TopBoard();
        MainMenu();
        StartDialogs();
        foreach (MenuType type in Enum.GetValues(typeof(MenuType)))
        {
            if (type != MenuType.NONE && !menuContainers.Exists(m => m.type == type))
                Menu(type);
        }
        foreach (DialogType type in Enum.GetValues(typeof(DialogType)))
        {
            if (type != DialogType.None && !dialogContainers.Exists(d => d.type == type))
                Dialog(type);
        }
        menuRoot.Menus = menuContainers.ToArray();
        dialogRoot.Dialogs = dialogContainers.ToArray();

        var uiManager = Add<MenuUIManager>("MenuUIManager");
        uiManager.menuRoot = menuRoot;
        uiManager.dialogRoot = dialogRoot;
        uiManager.loadRoot = Obj("Loading", ui);
        Sounds();
        Add<CompetitionController>("CompetitionController");
        Add<NoticeController>("NoticeController");
    }

    // A menu's panel: shown while the menu is the open one.
    GameObject Menu(MenuType type, params GameObject[] more)
    {
        GameObject panel = Obj(type.ToString(), menus, false);
        var items = new List<GameObject> { panel };
        items.AddRange(more);
        menuContainers.Add(new MenuContainer { type = type, menuItems = items.ToArray() });
        return panel;
    }

    GameObject Dialog(DialogType type)
    {
        GameObject dialog = Obj(type + "Dialog", dialogs, false);
        dialogContainers.Add(new DialogContainer { type = type, dialogItems = new[] { dialog } });
        return dialog;
    }

    void Garage()
    {
        GameObject garage = Obj("Garage");
        garage.layer = GARAGE;
        motorShow = garage.AddComponent<MotorShowController>();
        motorShow.Motors = new GameObject[GameData.motorCount];
        for (int i = 0; i < GameData.motorCount; i++)
        {
            MotorData motor = Add<MotorData>(((MotorType)i).ToString(), garage);
            motorShow.Motors[i] = Inspector.Motor(motor, i).gameObject;
        }
        var manager = garage.AddComponent<GarageManager>();
        manager.menuController = menuRoot;
        manager.showController = motorShow;
    }

    // The components MenuRootController.Start initialises.
    void Controllers(BillingManager billing)
    {
        GameObject controllers = Obj("Controllers", ui);
        menuRoot.guideController = controllers.AddComponent<GuideShowController>();
        menuRoot.guideExeMessage = controllers.AddComponent<GuideExeMessage>();
        menuRoot.buyQueue = controllers.AddComponent<DiamondBuyQueue>();
        menuRoot.buyQueue.motorController = motorShow;
        menuRoot.weaponController = controllers.AddComponent<WeaponSelectController>();
        menuRoot.weaponController.weapons = new WeaponData[0];
        menuRoot.missionController = controllers.AddComponent<AllMissionsController>();
        menuRoot.missionController.addUpMissions = new MissionData[0];
        menuRoot.propInfo = controllers.AddComponent<PropSelectedInfo>();
        menuRoot.propInfo.propDatas = new PropData[0];
        menuRoot.propInfo.weaponController = menuRoot.weaponController;

        GameObject storePanel = Menu(MenuType.STORE);
        store = storePanel.AddComponent<StoreBoardController>();
        store.rootController = menuRoot;
        store.toggles = new UIToggle[4];
        string[] tabs = { "DiamondTab", "GoldTab", "SpreeTab", "MotorTab" };
        for (int i = 0; i < tabs.Length; i++)
            store.toggles[i] = Add<UIToggle>(tabs[i], storePanel);
        menuRoot.storeController = store;
        menuRoot.buyQueue.storeController = store;
        billing.storeBoard = store;

        menuRoot.motorPromo = controllers.AddComponent<MotorPromo>();
        menuRoot.motorPromo.motorController = motorShow;
        menuRoot.motorPromo.storeController = store;
    }

    void TopBoard()
    {
        var top = Add<TopBoardController>("TopBoard", ui);
        top.rootController = menuRoot;
        top.gold = Obj("Gold", top.gameObject);
        top.goldLabel = Label("GoldLabel", top.gold);
        top.diamond = Obj("Diamond", top.gameObject);
        top.diamondLabel = Label("DiamondLabel", top.diamond);
        top.star = Obj("Star", top.gameObject);
        top.starLabel = Label("StarLabel", top.star);
        top.backGround = Obj("TopBackground", top.gameObject);
    }

    void MainMenu()
    {
        Menu(MenuType.MAIN);
    }

    // The dialogs of the start: the first-time guide tip, the week's sign-in, leaving, and the offers.
    void StartDialogs()
    {
        Dialog(DialogType.GuideTip);

        GameObject rewardDialog = Dialog(DialogType.Reward);
        var reward = rewardDialog.AddComponent<RewardDialog>();
        reward.title = Label("RewardTitle", rewardDialog);
        reward.count = Label("RewardLoginCount", rewardDialog);
        for (int i = 0; i < 7; i++)
        {
            GameObject dayObject = Obj("RewardDay" + (i + 1), rewardDialog);
            var day = dayObject.AddComponent<RewardReceiveButon>();
            day.dayCount = i + 1;
            day.rewardCount = Inspector.dailyRewardCounts[i];
            day.rewardType = Inspector.dailyRewardTypes[i];
            day.dayLabel = Label("DayLabel", dayObject);
            day.rewardLabel = Label("RewardLabel", dayObject);
            day.icon = Sprite("Icon", dayObject, day.rewardType == DailyRewardType.Gold ? "Icon_Gold" : "Icon_Gem");
            day.todayBG = Sprite("TodayBG", dayObject, "Reward_Today");
            day.otherBG = Sprite("OtherBG", dayObject, "Reward_Other");
            day.receviedLabel = Sprite("Received", dayObject, "Reward_Received");
            day.receviedButton = dayObject.AddComponent<UIButton>();
            day.receviedButton.onClick.Add(On(dialogRoot, "CloseDialog"));
            day.receviedButton.onClick.Add(On(day, "ReceviedReward"));
        }

        GameObject exit = Dialog(DialogType.Exit);
        Button("ExitConfirmButton", exit, On(dialogRoot, "ExitGame"));
        Button("ExitCancelButton", exit, On(dialogRoot, "CloseDialog"));

        Button("BigSpreeCloseButton", Dialog(DialogType.BigSpree), On(dialogRoot, "CloseDialog"));
        Button("MotorPromoCloseButton", Dialog(DialogType.MotorPromo), On(menuRoot.motorPromo, "ClosePromo"));
        Button("BuyFailCloseButton", Dialog(DialogType.BuyFail), On(dialogRoot, "CloseDialog"));

        GameObject success = Dialog(DialogType.BuySuccess);
        var successDialog = success.AddComponent<BuySuccessDialog>();
        successDialog.tips = Obj("SuccessTips", success);
        successDialog.tipsLabel = Label("SuccessTipsLabel", successDialog.tips);
        successDialog.showLabel = Label("SuccessLabel", success);
        Button("BuySuccessCloseButton", success, On(dialogRoot, "CloseDialog"));
        dialogRoot.successDialog = successDialog;
    }

    void Sounds()
    {
        var sound = Add<SoundManager>("SoundManager");
        sound.audioListner = sound.gameObject.AddComponent<AudioListener>();
        sound.MenuBackGroundMusic = Add<AudioSource>("MenuMusic", sound.gameObject);
        sound.GameBackGroundMusic = Add<AudioSource>("GameMusic", sound.gameObject);
        foreach (var field in typeof(SoundManager).GetFields())
        {
            if (field.FieldType == typeof(AudioClip))
                field.SetValue(sound, new AudioClip { name = field.Name });
            else if (field.FieldType == typeof(AudioClip[]))
                field.SetValue(sound, new[] { new AudioClip { name = field.Name } });
        }
    }
}
