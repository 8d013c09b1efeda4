// Everything chosen before a race: the seasons and their levels, a level's info, the weapons and the props.
using UnityEngine;
using static Build;

partial class MenuScene
{
    /// <summary>
    /// Set by Seasons and read by LevelButton, LevelInfoMenu and the task rows, so Seasons has to
    /// run before those.
    /// </summary>
    SeasonShowController seasonShow;
    GameObject levelTasks;
    LevelInfo levelInfo;
    RecordInfo recordInfo;

    /// <summary>
    /// Builds the LEVEL menu: an 800 by 480 panel holds one SeasonData item per season, each with
    /// its levels, lock info and index point. Both arrow buttons call the season controller.
    /// </summary>
    void Seasons()
    {
        GameObject level = Menu(MenuType.LEVEL);
        GameObject panel = Obj("SeasonPanel", level);
        var view = panel.AddComponent<UIWidget>();
        view.width = 800;
        view.height = 480;
        seasonShow = Add<SeasonShowController>("SeasonShow", level);
        seasonShow.springPanel = panel.AddComponent<SpringPanel>();
        seasonShow.centerOnChild = panel.AddComponent<UICenterOnChild>();
        seasonShow.seasonDatas = new SeasonData[GameData.seasonCount];
        seasonShow.leftButton = Button("SeasonLeftButton", level, On(seasonShow, "ShowPreSeason")).gameObject;
        seasonShow.rightButton = Button("SeasonRightButton", level, On(seasonShow, "ShowNextSeason")).gameObject;
        // startButton must already be set when Seasons runs; it and the buy queue both receive
        // seasonShow here.
        startButton.seasonController = seasonShow;
        menuRoot.buyQueue.seasonController = seasonShow;

        var info = Add<SeasonInfo>("SeasonInfo", level);
        info.showController = seasonShow;
        info.nameLabel = Label("SeasonName", info.gameObject);
        info.starCountLabel = Label("SeasonStars", info.gameObject);
        var points = Add<SeasonIndexPoints>("SeasonPoints", level);
        points.showController = seasonShow;
        points.selectedPoints = new GameObject[GameData.seasonCount];

        // Every array here is indexed by season i: seasonDatas, selectedPoints and the Inspector
        // tables, which need at least seasonCount entries each.
        for (int i = 0; i < GameData.seasonCount; i++)
        {
            GameObject item = Obj("Season" + (i + 1), panel);
            var season = item.AddComponent<SeasonData>();
            season.seasonIndex = i;
            season.seasonName = Inspector.seasonNames[i];
            // Only the first season starts unlocked. Season i's unlock cost is a diamond price
            // taken from seasonUnlockDiamonds[i], so the second season uses entry 1.
            season.isLock = i > 0;
            season.unlockCost = Cost(CostType.Diamond, Inspector.seasonUnlockDiamonds[i]);
            season.lockNeedStarNum = Inspector.seasonNeedStars[i];
            season.seasonController = seasonShow;
            seasonShow.seasonDatas[i] = season;
            points.selectedPoints[i] = Sprite("Point" + (i + 1), points.gameObject, "Point_Selected").gameObject;

            var grid = item.AddComponent<SeasonGridItem>();
            grid.seasonData = season;
            grid.fatherWidget = view;
            grid.index = i;
            // cellWidth equals the panel widget's width of 800, and grid.index is the season's
            // index.
            grid.cellWidth = 800;
            grid.itemCollider = item.AddComponent<BoxCollider>();
            grid.levels = Obj("Levels", item);
            // Each season gets levelCount LevelData built by LevelButton under its Levels object,
            // so level j of season i sits at seasonShow.seasonDatas[i].levelDatas[j].
            season.levelDatas = new LevelData[GameData.levelCount];
            for (int j = 0; j < GameData.levelCount; j++)
                season.levelDatas[j] = LevelButton(grid.levels, season, j);
            // SeasonLock returns its LockInfo object, and the LockBG sprite is made its child;
            // grid.lockBG keeps the UISprite, not its GameObject.
            grid.lockInfo = SeasonLock(item, season);
            grid.lockBG = Sprite("LockBG", grid.lockInfo, "Season_Lock_BG");
        }
    }

    /// <summary>
    /// Builds one level button and returns its LevelData. The object is named from 1-based numbers,
    /// so season index 1 with level index 2 becomes Level2-3.
    /// </summary>
    LevelData LevelButton(GameObject parent, SeasonData season, int index)
    {
        GameObject item = Obj("Level" + (season.seasonIndex + 1) + "-" + (index + 1), parent);
        LevelData level = Inspector.Level(item.AddComponent<LevelData>(), season.seasonIndex, index);
        // Only level 1 of season 1 starts unlocked: season index 0 with level index 0 gives false,
        // and any other pair gives true.
        level.isLock = season.seasonIndex > 0 || index > 0;
        item.AddComponent<UISprite>();
        var select = item.AddComponent<LevelSelectButton>();
        select.rootController = menuRoot;
        select.showController = seasonShow;
        select.seasonData = season;
        select.leveData = level;
        // LevelSelectButton and LevelShowController sit on the same item and share the LevelData
        // made above.
        select.uiButton = item.AddComponent<UIButton>();

        var show = item.AddComponent<LevelShowController>();
        show.levelData = level;
        show.nameLabel = Label("Name", item);
        show.mapSprite = Sprite("Map", item);
        show.typeLabel = Label("Type", item);
        // There are always three cups, with sprites Cup_1 to Cup_3, while the star count follows
        // levelTotalStarCount.
        show.cups = new GameObject[3];
        for (int i = 0; i < 3; i++)
            show.cups[i] = Sprite("Cup" + (i + 1), item, "Cup_" + (i + 1)).gameObject;
        show.stars = new GameObject[GameData.levelTotalStarCount];
        for (int i = 0; i < show.stars.Length; i++)
            show.stars[i] = Sprite("Star" + (i + 1), item, "Star").gameObject;
        show.newTag = Sprite("NewTag", item, "Tag_New").gameObject;
        show.newBG = Obj("NewBG", item);
        show.unLockBottom = Obj("UnlockBottom", item);
        show.lockBottom = Obj("LockBottom", item);
        show.lockLabel = Label("LockLabel", show.lockBottom);
        show.lockTag = Sprite("LockTag", item, "Icon_Lock").gameObject;
        return level;
    }

    /// <summary>
    /// Builds a season's lock overlay and links it three ways: the info holds the unlock button's
    /// object, the button holds the info, and the season holds the button.
    /// </summary>
    GameObject SeasonLock(GameObject item, SeasonData season)
    {
        GameObject lockObject = Obj("LockInfo", item);
        var lockInfo = lockObject.AddComponent<SeasonLockInfo>();
        lockInfo.seasonData = season;
        lockInfo.noBuyTip = Label("NoBuyTip", lockObject, "请先解锁上一赛季").gameObject;
        lockInfo.buyTip = Obj("BuyTip", lockObject);
        lockInfo.otherTip = Obj("OtherTip", lockObject);
        lockInfo.starInfo = Obj("StarInfo", lockObject);
        lockInfo.starCountLabel = Label("NeedStars", lockInfo.starInfo);
        lockInfo.lockIcon = Sprite("LockIcon", lockObject, "Icon_Lock").gameObject;
        lockInfo.lockIconBG = Sprite("LockIconBG", lockObject, "Icon_Lock_BG").gameObject;
        lockInfo.lockLight = Sprite("LockLight", lockObject, "Icon_Lock_Light").gameObject;
        // The lock light replays a single TweenAlpha through TweenReplay. LockLightBG carries
        // alpha and scale tweens with TweensReplay, the same set the garage's motor lock light
        // uses.
        var lightReplay = lockInfo.lockLight.AddComponent<TweenReplay>();
        lightReplay.tweener = lockInfo.lockLight.AddComponent<TweenAlpha>();
        lockInfo.lockLightBG = Sprite("LockLightBG", lockObject, "Icon_Lock_Light").gameObject;
        lockInfo.lockLightBG.AddComponent<TweenAlpha>();
        lockInfo.lockLightBG.AddComponent<TweenScale>();
        lockInfo.lockLightBG.AddComponent<TweensReplay>();

        GameObject buttonObject = Obj("UnLockSeasonButton", lockObject);
        var unlock = buttonObject.AddComponent<UnLockSeasonButton>();
        unlock.menuController = menuRoot;
        unlock.dialogController = dialogRoot;
        unlock.seasonData = season;
        unlock.uiButton = buttonObject.AddComponent<UIButton>();
        unlock.costIcons = Icons("CostIcon", buttonObject);
        unlock.costLabel = Label("CostLabel", buttonObject);
        unlock.seasonLockInfo = lockInfo;
        lockInfo.lockButton = buttonObject;
        season.lockButton = unlock;
        return lockObject;
    }

    // A level's info: shown in LEVEL_INFO (and, with the loading screen's tips, in START_LOAD).
    void LevelInfoMenu()
    {
        // Uses seasonShow and motorShow, so Seasons and GarageModels must run first. LevelInfo and
        // RecordInfo are each one object listed for LEVEL_INFO and START_LOAD.
        GameObject panel = Menu(MenuType.LEVEL_INFO);
        GameObject levelObject = Shared("LevelInfo", MenuType.LEVEL_INFO, MenuType.START_LOAD);
        var info = levelInfo = levelObject.AddComponent<LevelInfo>();
        info.showController = seasonShow;
        info.menuController = menuRoot;
        info.nameLabel = Label("LevelName", levelObject);
        info.numberLabel = Label("PlayerCount", levelObject);
        // The PlayerCount label is held in numberLabel and the LapCount label in otherLabel.
        info.otherLabel = Label("LapCount", levelObject);
        info.mapSprite = Sprite("LevelMap", levelObject);
        info.lockTag = Obj("LevelLock", levelObject);
        info.lockIcon = Sprite("LevelLockIcon", info.lockTag, "Icon_Lock").gameObject;

        // The unlock button is a child of LevelLock, with its own star count label and cost icons,
        // and it and the info keep references to each other.
        GameObject unlockObject = Obj("UnLockLevelButton", info.lockTag);
        var unlock = unlockObject.AddComponent<UnLockLevelButton>();
        unlock.showController = seasonShow;
        unlock.menuController = menuRoot;
        unlock.uiButton = unlockObject.AddComponent<UIButton>();
        unlock.levelInfo = info;
        unlock.countLabel = Label("NeedStars", unlockObject);
        unlock.costIcons = Icons("CostIcon", unlockObject);
        unlock.costLabel = Label("CostLabel", unlockObject);
        info.unLockLevelButton = unlock;

        GameObject recordObject = Shared("RecordInfo", MenuType.LEVEL_INFO, MenuType.START_LOAD);
        var record = recordInfo = recordObject.AddComponent<RecordInfo>();
        record.showController = seasonShow;
        record.typeLabel = Label("LevelType", recordObject);
        record.infoLabel = Label("LevelRule", recordObject);
        record.starsInfoLabel = Label("BestRank", recordObject);
        record.recordTimeLabel = Label("RecordTime", recordObject);
        record.starBG = Obj("StarBG", recordObject);
        // Three rank stars here, a fixed count, unlike the level buttons' levelTotalStarCount.
        record.stars = new GameObject[3];
        for (int i = 0; i < 3; i++)
            record.stars[i] = Sprite("RankStar" + (i + 1), recordObject, "Star").gameObject;

        GameObject tasks = levelTasks = Obj("Tasks", panel);
        // Task indices start at 1: with a count of 3, the rows are Task1, Task2 and Task3 with
        // taskIndex 1 to 3.
        for (int i = 1; i <= GameData.levelTaskCount; i++)
        {
            var task = Add<TaskInfo>("Task" + i, tasks);
            task.taskIndex = i;
            task.taskInfo = Label("TaskLabel", task.gameObject);
            task.star = Sprite("TaskStar", task.gameObject, "Star").gameObject;
            task.motorController = motorShow;
            task.seasonController = seasonShow;
            task.weaponController = menuRoot.weaponController;
        }

        // Placed in the COMPETITIONDETAILS menu and given a UIButton with no onClick added here.
        var selectComp = Add<SelectCompButton>("SelectCompButton", Menu(MenuType.COMPETITIONDETAILS));
        selectComp.rootController = menuRoot;
        selectComp.gameObject.AddComponent<UIButton>();
    }

    /// <summary>
    /// One row per weapon type under WEAPON. Weapon i takes its name, damage, cost type and price
    /// from the Inspector tables at i, and only weapon 0 is marked forever.
    /// </summary>
    void Weapons()
    {
        GameObject panel = Menu(MenuType.WEAPON);
        WeaponSelectController select = menuRoot.weaponController;
        select.weapons = new WeaponData[GameData.weaponCount];
        for (int i = 0; i < GameData.weaponCount; i++)
        {
            GameObject row = Obj(((WeaponType)i) + "Weapon", panel);
            var weapon = row.AddComponent<WeaponData>();
            weapon.weaponIndex = i;
            weapon.type = (WeaponType)i;
            weapon.weaponName = Inspector.weaponNames[i];
            weapon.damageValue = Inspector.weaponDamages[i];
            weapon.buyCost = Cost(Inspector.weaponCostTypes[i], Inspector.weaponCosts[i]);
            weapon.isForever = i == 0;
            select.weapons[i] = weapon;

            var show = row.AddComponent<WeaponShowController>();
            show.weaponData = weapon;
            show.selectController = select;
            show.nameLabel = Label("Name", row);
            show.countLabel = Label("Count", row);
            show.damageLabel = Label("Damage", row);
            show.attributeLabel = Label("Attribute", row);
            // The select button is not stored; only its delegate to SelectWeapon ties it to the
            // row.
            Button(weapon.type + "SelectButton", row, On(show, "SelectWeapon"));
            show.buyButton = Button(weapon.type + "BuyButton", row, On(show, "BuyWeapon")).gameObject;
            // The cost icons and label are children of the buy button, not of the row.
            show.costIcons = Icons("CostIcon", show.buyButton);
            show.costLabel = Label("CostLabel", show.buyButton);
            show.lotteryButton = Button(weapon.type + "LotteryButton", row, On(show, "LotteryWeapon")).gameObject;
            show.foreverTag = Sprite("ForeverTag", row, "Tag_Forever").gameObject;
            show.selectedTag = Sprite("SelectedTag", row, "Tag_Selected").gameObject;
            show.selectedLight = Obj("SelectedLight", row);
            show.normalLight = Obj("NormalLight", row);
        }

        // Added to the PROP menu, not WEAPON, and given the same select controller as the weapon
        // rows.
        var weaponButton = Add<WeaponButton>("WeaponButton", Menu(MenuType.PROP));
        weaponButton.rootController = menuRoot;
        weaponButton.selectController = select;
        weaponButton.iconUI = weaponButton.gameObject.AddComponent<UISprite>();
        weaponButton.gameObject.AddComponent<UIButton>();
    }

    /// <summary>
    /// Builds the PROP menu: one random-prop box and one row per prop type. Each row's PropData is
    /// also stored in menuRoot.propInfo.propDatas[i].
    /// </summary>
    void Props()
    {
        GameObject panel = Menu(MenuType.PROP);
        GameObject randomObject = Obj("RandomProp", panel);
        var random = randomObject.AddComponent<RandomProp>();
        random.weaponController = menuRoot.weaponController;
        random.BackGround = Obj("RandomBG", randomObject);
        random.infoLabel = Label("RandomInfo", randomObject);
        random.changeEffect = Obj("RandomEffect", randomObject, false);
        random.changeEffect.AddComponent<DestroyEffect>().time = 0.5f;
        // The length comes from randomPropTypes, so randomPropValues needs at least as many
        // entries; entry i pairs types[i] with values[i].
        random.randomPropInfos = new PropInfo[Inspector.randomPropTypes.Length];
        for (int i = 0; i < random.randomPropInfos.Length; i++)
            random.randomPropInfos[i] = new PropInfo { type = Inspector.randomPropTypes[i], value = Inspector.randomPropValues[i] };

        menuRoot.propInfo.propDatas = new PropData[GameData.propCount];
        for (int i = 0; i < GameData.propCount; i++)
        {
            var type = (PropType)i;
            GameObject row = Obj(type + "Prop", panel);
            var show = row.AddComponent<PropShowController>();
            show.rootController = dialogRoot;
            show.randomProp = random;
            // Prop i's value, cost type and price come from the Inspector tables at i.
            show.propData = new PropData
            {
                propIndex = i,
                propInfo = new PropInfo { type = type, value = Inspector.propValues[i] },
                buyCost = Cost(Inspector.propCostTypes[i], Inspector.propCosts[i])
            };
            menuRoot.propInfo.propDatas[i] = show.propData;
            show.numTag = Obj("NumTag", row);
            show.numLabel = Label("Num", show.numTag);
            show.descriptionLabel = Label("Description", row);
            GameObject buy = Button(type + "BuyButton", row, On(show, "BuyProp")).gameObject;
            show.costLabel = Label("CostLabel", buy);
            show.costIcons = Icons("CostIcon", buy);
            // Both the Free and the Buy label are made under the buy button with fixed text, and
            // the show controller holds both objects.
            show.freeLabel = Label("Free", buy, "免费").gameObject;
            show.buyLabel = Label("Buy", buy, "购买").gameObject;
        }
    }
}
