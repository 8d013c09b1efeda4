// The race's menus in the UI: loading, the countdown, the play HUD (buttons or gravity mode), pause,
// damage, knocked out, the result and the way back to the menu.
using UnityEngine;
using static Build;

partial class MenuScene
{
    /// <summary>
    /// The competitionLevel field is filled in by CompetitionEnd below.
    /// </summary>
    LevelData competitionLevel;
    GameObject guideBoard;

    void Race()
    {
        // Shared is given both LEVEL_INFO and START_LOAD, and the LevelLoad and its icon, label,
        // tip, guide label and map sprite all hang under this one object. recordInfo and levelInfo
        // are existing MenuScene members that are only linked in here.
        GameObject loaderObject = Shared("Loader", MenuType.LEVEL_INFO, MenuType.START_LOAD);
        var loader = loaderObject.AddComponent<LevelLoad>();
        loader.menuController = menuRoot;
        loader.selectedProp = menuRoot.propInfo;
        loader.motorCamera = garageCamera;
        loader.icon = Sprite("LoadIcon", loaderObject, "Icon_Loading").gameObject;
        loader.label = Label("LoadLabel", loaderObject, "正在加载...").gameObject;
        loader.taskInfo = levelTasks;
        var tip = Add<TipInfo>("Tip", loaderObject);
        tip.tipLabel = Label("TipLabel", tip.gameObject);
        tip.tips = Inspector.tips;
        loader.tipInfo = tip.gameObject;
        loader.recordInfo = recordInfo.gameObject;
        loader.levelInfo = levelInfo.gameObject;
        loader.guideInfo = Label("GuideInfo", loaderObject, "新手教学").gameObject;
        // The guide board goes under ui, not under the loader. The same object is kept both in the
        // guideBoard field and on the loader.
        loader.guideBoard = guideBoard = Obj("GuideBoard", ui, false);
        loader.mapSprite = Sprite("LoadMap", loaderObject);

        // The four countdown steps are separate sprite objects on the COUNT_DOWN panel, from three
        // down to GO.
        GameObject countPanel = Menu(MenuType.COUNT_DOWN);
        var countDown = countPanel.AddComponent<CountDownBoard>();
        countDown.menuController = menuRoot;
        countDown.countDownThree = Sprite("CountDown3", countPanel, "CountDown_3").gameObject;
        countDown.countDownTwo = Sprite("CountDown2", countPanel, "CountDown_2").gameObject;
        countDown.countDownOne = Sprite("CountDown1", countPanel, "CountDown_1").gameObject;
        countDown.countDownGO = Sprite("CountDownGO", countPanel, "CountDown_GO").gameObject;

        // Like the loader, the hud is made through Shared, here for PLAY and BUTTON_PLAY. The turn
        // buttons that only BUTTON_PLAY gets are built separately below.
        GameObject hud = Shared("Hud", MenuType.PLAY, MenuType.BUTTON_PLAY);
        // Each button script gets a UIButton with no onClick entries. The tap itself arrives as
        // the OnClick message that UICamera.Tap sends to the object. The UIButton lets the button
        // be shut off, because Reaches refuses an object whose buttons are all disabled.
        Add<BrakeButton>("BrakeButton", hud).gameObject.AddComponent<UIButton>();
        Add<NitrogenButton>("NitrogenButton", hud).gameObject.AddComponent<UIButton>();
        var weapon = Add<UseWeaponButton>("UseWeaponButton", hud);
        weapon.iconUI = weapon.gameObject.AddComponent<UISprite>();
        weapon.gameObject.AddComponent<UIButton>();
        var missile = Add<UseMissileButton>("UseMissileButton", hud);
        missile.dialogController = dialogRoot;
        missile.uiButton = missile.gameObject.AddComponent<UIButton>();
        missile.countInfo = Obj("MissileCount", missile.gameObject);
        // The count label sits inside the missile button's own MissileCount holder. The buy tip's
        // text reads five diamonds.
        missile.missileCountLabel = Label("MissileCountLabel", missile.countInfo);
        missile.cdTag = Sprite("MissileCD", missile.gameObject, "Button_CD");
        missile.buyTip = Label("MissileBuyTip", missile.gameObject, "5钻石").gameObject;
        Add<CameraButton>("CameraButton", hud).gameObject.AddComponent<UIButton>();
        Add<PauseButton>("PauseButton", hud).gameObject.AddComponent<UIButton>();
        var change = Add<ChangeButton>("ChangeButton", hud);
        change.showLabel = Label("AttackMode", change.gameObject);
        // ChangeButton holds the weapon button's object, and its AttackMode label gets no text
        // here.
        change.attackButton = weapon.gameObject;
        change.gameObject.AddComponent<UIButton>();

        GameObject buttons = Menu(MenuType.BUTTON_PLAY);
        Add<TurnLeftButton>("TurnLeftButton", buttons).gameObject.AddComponent<UIButton>();
        Add<TurnRightButton>("TurnRightButton", buttons).gameObject.AddComponent<UIButton>();
        // The turn buttons and the button labelled "switch to gravity mode" exist only in
        // BUTTON_PLAY. The button labelled "switch to button mode" is placed in the PLAY menu
        // instead.
        var toGravity = Add<ButtonModeButton>("ButtonModeButton", buttons);
        toGravity.tips = Label("ButtonModeTips", toGravity.gameObject, "切换重力模式").gameObject;
        toGravity.gameObject.AddComponent<UIButton>();
        var toButtons = Add<GravityModeButton>("GravityModeButton", Menu(MenuType.PLAY));
        toButtons.tips = Label("GravityModeTips", toButtons.gameObject, "切换按键模式").gameObject;
        toButtons.gameObject.AddComponent<UIButton>();

        GameObject pause = Menu(MenuType.PAUSE);
        Add<ResumeButton>("ResumeButton", pause).gameObject.AddComponent<UIButton>();
        Add<RestartButton>("RestartButton", pause).gameObject.AddComponent<UIButton>();
        Add<ResetButton>("ResetButton", pause).gameObject.AddComponent<UIButton>();
        Add<BackMainButton>("BackMainButton", pause).gameObject.AddComponent<UIButton>();
        var current = Add<CurrentLevelInfo>("CurrentLevel", pause);
        current.nameLabel = Label("CurrentName", current.gameObject);
        current.typeLabel = Label("CurrentType", current.gameObject);
        current.infoLabel = Label("CurrentRule", current.gameObject);
        // There is one CurrentLevelTaskInfo per GameData.levelTaskCount, named from 1 but indexed
        // from 0. With a count of 3 they are CurrentTask1 to CurrentTask3 with taskIndex 0 to 2,
        // each stored at its taskIndex in taskInfos.
        current.taskInfos = new GameObject[GameData.levelTaskCount];
        for (int i = 0; i < current.taskInfos.Length; i++)
        {
            var task = Add<CurrentLevelTaskInfo>("CurrentTask" + (i + 1), current.gameObject);
            task.taskIndex = i;
            task.taskInfo = Label("TaskLabel", task.gameObject);
            task.finishTag = Sprite("TaskDone", task.gameObject, "Tag_Finish").gameObject;
            task.motorController = motorShow;
            current.taskInfos[i] = task.gameObject;
        }

        // The damage menu reuses the pause menu's ResetButton type with no fields set. KNOCKED and
        // BACK_LOAD get only a label each, reading "knocked out" and "back to menu".
        Add<ResetButton>("DamageResetButton", Menu(MenuType.DAMAGE)).gameObject.AddComponent<UIButton>();
        Label("DamageLabel", Menu(MenuType.DAMAGE), "赛车损坏");
        Label("KnockedLabel", Menu(MenuType.KNOCKED), "你被淘汰了");
        Label("BackLoadLabel", Menu(MenuType.BACK_LOAD), "返回菜单...");
        Over();
        CompetitionEnd();
    }

    // A competition's race: the level the server's competition fills in, and its result.
    void CompetitionEnd()
    {
        // A LevelData component on ui holds this level. isNeedUpdate is cleared, the AI list is
        // left empty, tasks gets two blank entries, and playerCount and positionTimes get three
        // entries each.
        competitionLevel = Add<LevelData>("CompetitionLevel", ui);
        competitionLevel.isNeedUpdate = false;
        competitionLevel.playerCount = new[] { 6, 5, 4 };
        competitionLevel.positionTimes = new[] { 90f, 105f, 120f };
        competitionLevel.tasks = new[] { new LevelTask(), new LevelTask() };
        competitionLevel.startValue = 30;
        competitionLevel.aiInfos = new LevelAIInfo[0];

        GameObject panel = Menu(MenuType.END_COMP);
        var end = panel.AddComponent<EndCompInfo>();
        end.weaponController = menuRoot.weaponController;
        end.motorController = motorShow;
        end.missionController = menuRoot.missionController;
        end.seasonController = seasonShow;
        end.successGO = Obj("CompSuccess", panel);
        end.successLabel = Sprite("CompSuccessTitle", end.successGO, "Title_Win").gameObject;
        end.successBG = Obj("CompSuccessBG", end.successGO);
        end.successLight = Obj("CompSuccessLight", end.successGO);
        end.successStars = Obj("CompSuccessStars", end.successGO);
        end.rankLabel = Label("CompRank", panel);
        end.timeLabel = Label("CompTime", panel);
        end.coinCountLabel = Label("CompCoins", panel);
        // The back button here calls dialogRoot's BackToMain through a delegate, where Over uses a
        // BackMainButton component. Unlike Over, this panel has no fail branch, no rank or task
        // stars, no next-level button and no record tag.
        end.backButton = Button("CompBackButton", panel, On(dialogRoot, "BackToMain")).gameObject;
        end.restartButton = Add<RestartButton>("CompRestartButton", panel).gameObject;
        end.restartButton.AddComponent<UIButton>();
        Label("CompRestartLabel", end.restartButton);
        end.lights = new[] { Obj("CompLight1", panel), Obj("CompLight2", panel) };
    }

    void Over()
    {
        GameObject panel = Menu(MenuType.OVER);
        // The panel holds both outcomes under separate parents, Success and Fail. The rank, time
        // and coin labels and the buttons sit on the panel itself.
        var over = panel.AddComponent<OverResultInfo>();
        over.weaponController = menuRoot.weaponController;
        over.motorController = motorShow;
        over.missionController = menuRoot.missionController;
        over.seasonController = seasonShow;
        over.successGO = Obj("Success", panel);
        over.successLabel = Sprite("SuccessTitle", over.successGO, "Title_Win").gameObject;
        over.successBG = Obj("SuccessBG", over.successGO);
        over.successLight = Obj("SuccessLight", over.successGO);
        over.successStars = Obj("SuccessStars", over.successGO);
        over.failGO = Obj("Fail", panel);
        over.failLabel = Sprite("FailTitle", over.failGO, "Title_Fail").gameObject;
        over.rankLabel = Label("OverRank", panel);
        // Rank stars are fixed at three, OverRankStar1 to OverRankStar3 at indexes 0 to 2. Task
        // labels and stars follow GameData.levelTaskCount, one pair per task.
        over.rankStars = new GameObject[3];
        for (int i = 0; i < 3; i++)
            over.rankStars[i] = Sprite("OverRankStar" + (i + 1), panel, "Star").gameObject;
        over.taskLabels = new UILabel[GameData.levelTaskCount];
        over.taskStars = new GameObject[GameData.levelTaskCount];
        for (int i = 0; i < GameData.levelTaskCount; i++)
        {
            over.taskLabels[i] = Label("OverTask" + (i + 1), panel);
            over.taskStars[i] = Sprite("OverTaskStar" + (i + 1), panel, "Star").gameObject;
        }
        over.timeLabel = Label("OverTime", panel);
        over.coinCountLabel = Label("OverCoins", panel);
        over.backButton = Add<BackMainButton>("OverBackButton", panel).gameObject;
        over.backButton.AddComponent<UIButton>();
        over.restartButton = Add<RestartButton>("OverRestartButton", panel).gameObject;
        over.restartButton.AddComponent<UIButton>();
        over.nextButton = Add<NextLevelButton>("NextLevelButton", panel).gameObject;
        over.nextButton.AddComponent<UIButton>();
        over.lights = new[] { Obj("OverLight1", panel), Obj("OverLight2", panel) };
        over.bestRecord = Sprite("OverBestRecord", panel, "Tag_New_Record").gameObject;
    }
}
