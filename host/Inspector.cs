// The inspector values of the scenes, in one place: what the Unity editor held for each component.
using UnityEngine;

static class Inspector
{
    // The week's sign-in rewards: day 1 to 7.
    public static readonly int[] dailyRewardCounts = { 500, 1000, 5, 2000, 3000, 10, 20 };
    /// <summary>
    /// Same index as dailyRewardCounts: day 3 gives 5 diamonds.
    /// </summary>
    public static readonly DailyRewardType[] dailyRewardTypes =
    {
        DailyRewardType.Gold, DailyRewardType.Gold, DailyRewardType.Diamond, DailyRewardType.Gold,
        DailyRewardType.Gold, DailyRewardType.Diamond, DailyRewardType.Diamond
    };

    // The eleven motors in display order (= motorIndex, = server motor id): grade D0 C1 B2 A3 S4.
    public static readonly int[] motorGrades = { 0, 0, 1, 1, 1, 2, 2, 3, 3, 3, 4 };
    // motor 8 comes only from the lottery
    public static readonly int[] motorUnlockValues = { 0, 3000, 8000, 40, 60, 120, 180, 260, 0, 360, 500 };

    // The store's diamond rows, in the order ExchangeInputDialog.buyDiamond expects (30 yuan first): yuan paid,
    // pay code, diamonds given on top. Codes "5" and "4" (4 and 6 yuan) gift motors 3 and 4.
    public static readonly int[] diamondPays = { 30, 20, 10, 6, 4, 2 };
    /// <summary>
    /// Same order as diamondPays: 30 yuan is code "6".
    /// </summary>
    public static readonly string[] diamondPayCodes = { "6", "3", "2", "4", "5", "1" };
    public static readonly int[] diamondGifts = { 60, 30, 10, 0, 0, 0 };

    // The gold rows: diamonds paid, gold given on top.
    public static readonly int[] goldPays = { 10, 50, 100, 200 };
    /// <summary>
    /// Same order as goldPays: paying 50 diamonds gives 200 gold on top.
    /// </summary>
    public static readonly int[] goldGifts = { 0, 200, 600, 1600 };

    // The gift packs: dialog, yuan (0 = 0.1 yuan), pay code, original price, and their items as InterfaceForServer
    // grants them.
    public static readonly DialogType[] sprees =
    {
        DialogType.FirstSpree, DialogType.BigSpree, DialogType.ValueSpree, DialogType.MissileSpree,
        DialogType.GoldSpree, DialogType.WeaponSpree, DialogType.BlessSpree
    };
    /// <summary>
    /// Same order as sprees; every spree array below must keep this order and length.
    /// </summary>
    public static readonly int[] spreeCosts = { 0, 30, 10, 6, 6, 10, 2 };
    public static readonly string[] spreeCodes = { "9", "10", "11", "12", "13", "14", "15" };
    public static readonly int[] spreeOrigins = { 30, 200, 50, 30, 30, 40, 10 };
    /// <summary>
    /// Each row pairs by position with the same row of spreeCounts.
    /// </summary>
    public static readonly SpreeType[][] spreeItems =
    {
        new[] { SpreeType.Diamond, SpreeType.Gold, SpreeType.Prop_StartSprint, SpreeType.Prop_Missile },
        new[] { SpreeType.Diamond, SpreeType.Gold, SpreeType.Prop_Missile, SpreeType.Weapon_Cactus },
        new[] { SpreeType.Weapon_Cactus, SpreeType.Prop_StartSprint, SpreeType.Prop_Performance, SpreeType.Prop_Missile },
        new[] { SpreeType.Prop_Missile, SpreeType.Prop_Shield, SpreeType.Prop_RevivalSprint },
        new[] { SpreeType.Gold, SpreeType.Prop_Reserve, SpreeType.Prop_StartSprint, SpreeType.Prop_Shield },
        new[] { SpreeType.Weapon_Cactus, SpreeType.Weapon_Bat, SpreeType.Weapon_Chain, SpreeType.Gold },
        new[] { SpreeType.Diamond, SpreeType.Gold, SpreeType.Weapon_Cactus, SpreeType.Prop_Missile }
    };
    /// <summary>
    /// Row lengths must match spreeItems. FirstSpree gives 99 diamonds, 4999 gold, 5 start sprints
    /// and 10 missiles; MissileSpree has three items.
    /// </summary>
    public static readonly int[][] spreeCounts =
    {
        new[] { 99, 4999, 5, 10 }, new[] { 599, 39999, 30, 30 }, new[] { 15, 15, 15, 15 }, new[] { 25, 10, 10 },
        new[] { 9999, 4, 6, 5 }, new[] { 15, 8, 8, 2999 }, new[] { 1, 100, 1, 1 }
    };

    // The motors ExchangeInputDialog.buyMotor gives for gift-code files 16 to 20.
    public static readonly int[] exchangeMotors = { 7, 9, 6, 5, 10 };

    // The motors the store promotes (StoreBoardController.getRandomPromoMotor's list).
    public static readonly int[] promoMotors = { 5, 6, 7, 9, 10 };

    /// <summary>
    /// Fills and returns the given MotorData. index must be 0..10, the length of motorGrades and
    /// motorUnlockValues.
    /// </summary>
    public static MotorData Motor(MotorData motor, int index)
    {
        motor.motorIndex = index;
        motor.motorType = (MotorType)index;
        motor.motorName = CommonUtil.GetMotorNameByMotorId(index);
        motor.motorGrade = motorGrades[index];
        // Only motor 0 starts unlocked.
        motor.isLock = index != 0;
        // Motor 8 unlocks by lottery, motors 0-2 for gold, the rest for diamonds. Motor 4 costs 60
        // diamonds to unlock, 600 gold to hire and 40 diamonds as handsel, and its promo costs 10
        // yuan; from motor 7 the promo costs 20.
        motor.unLockCost = Build.Cost(index == 8 ? CostType.Lottery : index < 3 ? CostType.Gold : CostType.Diamond, motorUnlockValues[index]);
        motor.hiredCost = Build.Cost(CostType.Gold, 200 + 100 * index);
        motor.allUpdateCost = Build.Cost(CostType.Yuan, 6, "7");
        motor.handselCost = Build.Cost(CostType.Diamond, 10 * index);
        motor.promoCost = Build.Cost(CostType.Yuan, index < 7 ? 10 : 20, "8");
        // The tip shows only on diamond-unlocked motors.
        motor.isShowTip = index >= 3 && index != 8;
        motor.motorUnits = new MotorUnit[GameData.motorUnitCount];
        for (int unit = 0; unit < GameData.motorUnitCount; unit++)
        {
            motor.motorUnits[unit] = new MotorUnit { type = (MotorUnitType)unit, unitGradeInfos = new MotorUnitGradeInfo[6] };
            for (int grade = 0; grade < 6; grade++)
            {
                motor.motorUnits[unit].unitGradeInfos[grade] = new MotorUnitGradeInfo
                {
                    unitValue = UnitValue(unit, index, grade),
                    buyCost = Build.Cost(CostType.Gold, grade == 0 ? 0 : (index + 1) * 200 * grade)
                };
            }
        }
        return motor;
    }

    // engine up to 185, brake up to 1000, nitrogen up to 20 (%), tire from 30 to 45
    static float UnitValue(int unit, int motor, int grade)
    {
        // Motor 3 at grade 2 gives engine 90 + 24 + 6 = 120, brake 300 + 150 + 40 = 490, nitrogen
        // 5 + 3 + 2 = 10 and tire 30 + 3 + 1.6 = 34.6.
        switch (unit)
        {
            case 0:
                return 90 + motor * 8 + grade * 3;
            case 1:
                return 300 + motor * 50 + grade * 20;
            case 2:
                return 5 + motor + grade;
            default:
                return 30 + motor + grade * 0.8f;
        }
    }

    // The six seasons: name, diamonds to unlock, stars to unlock. Season 0 is open.
    public static readonly string[] seasonNames = { "新手上路", "城市飙车", "雪山挑战", "沙漠狂飙", "山路征服", "王者之路" };
    /// <summary>
    /// Same order as seasonNames; season 0 costs nothing.
    /// </summary>
    public static readonly int[] seasonUnlockDiamonds = { 0, 30, 60, 90, 120, 150 };
    public static readonly int[] seasonNeedStars = { 0, 18, 36, 54, 72, 90 };

    /// <summary>
    /// Each map sprite name must contain one of these names, or FindIndex below gives -1.
    /// sceneTitles follows the same order.
    /// </summary>
    static readonly string[] sceneNames = { "Bridge", "City", "Snow", "Dust", "Mountain" };
    static readonly string[] sceneTitles = { "跨海大桥", "都市街道", "冰封雪山", "荒漠古道", "盘山公路" };
    static readonly LevelType[] levelTypes = { LevelType.Classic, LevelType.Knockout, LevelType.Fence };
    static readonly TaskType[] taskTypes =
    {
        TaskType.GetCoin, TaskType.NoDamage, TaskType.Knocked, TaskType.LimitTime,
        TaskType.Roller, TaskType.UseMotor, TaskType.Spiral, TaskType.UseWeapon
    };
    /// <summary>
    /// Same order as taskTypes; 0 for tasks that need no count.
    /// </summary>
    static readonly int[] taskCounts = { 50, 0, 2, 150, 1, 0, 1, 1 };

    // Level j of season i: its map (CommonUtil's map ids) names its scene.
    public static LevelData Level(LevelData level, int season, int index)
    {
        // Only 12 map ids exist, so later levels reuse maps in turn.
        int map = (season * GameData.levelCount + index) % 12;
        level.levelMap = CommonUtil.GetLevelMapSpriteByMapId(map);
        int scene = System.Array.FindIndex(sceneNames, n => level.levelMap.Contains(n));
        level.seasonIndex = season;
        level.levelIndex = index;
        level.levelScene = "Level_" + sceneNames[scene];
        level.levelName = sceneTitles[scene] + (index + 1);
        // Types cycle Classic, Knockout, Fence, and laps alternate 2 and 3.
        level.levelType = levelTypes[index % 3];
        level.lapCount = 2 + index % 2;
        level.playerCount = new[] { 6, 5, 4 };
        // Only Fence levels have position times.
        level.positionTimes = level.levelType == LevelType.Fence ? new[] { 90f, 105f, 120f } : new float[0];
        // Season 1 level 2 needs 18 + 6 = 24 stars, costs 5 * 4 = 20 diamonds and starts at 30.
        level.lockNeedStarNum = seasonNeedStars[season] + index * 3;
        level.unLockCost = Build.Cost(CostType.Diamond, 5 * (season + index + 1));
        level.startValue = 20 + 10 * season;
        level.tasks = new LevelTask[GameData.levelTaskCount];
        for (int k = 0; k < level.tasks.Length; k++)
        {
            // Each level starts two task types further on, wrapping after eight; level 1 begins
            // with Knocked.
            int task = (index * 2 + k) % taskTypes.Length;
            level.tasks[k] = new LevelTask { type = taskTypes[task], exeCount = taskCounts[task] };
        }
        level.aiInfos = new LevelAIInfo[0];
        return level;
    }

    // The four weapons: Boots free and forever, then Bat and Chain for gold, Cactus for diamonds.
    public static readonly string[] weaponNames = { "靴子", "棒球棍", "链条", "仙人掌" };
    /// <summary>
    /// The weapon arrays share one order.
    /// </summary>
    public static readonly int[] weaponDamages = { 10, 20, 30, 40 };
    public static readonly CostType[] weaponCostTypes = { CostType.None, CostType.Gold, CostType.Gold, CostType.Diamond };
    public static readonly int[] weaponCosts = { 0, 1000, 2000, 10 };

    // The seven props in GameData.propDatas order: value (seconds or %) and price.
    public static readonly float[] propValues = { 0, 3, 0, 0, 3, 10, 0 };
    public static readonly CostType[] propCostTypes =
    {
        CostType.Gold, CostType.Gold, CostType.Gold, CostType.Gold, CostType.Diamond, CostType.Diamond, CostType.Diamond
    };
    /// <summary>
    /// Same order as propValues and propCostTypes.
    /// </summary>
    public static readonly int[] propCosts = { 350, 500, 800, 1000, 5, 10, 5 };

    // What the random prop (Roll) can give.
    public static readonly PropType[] randomPropTypes =
    {
        PropType.Coin, PropType.StartSprint, PropType.Nitrogen, PropType.Performance, PropType.RevivalSprint, PropType.Weapon
    };
    /// <summary>
    /// Same order as randomPropTypes.
    /// </summary>
    public static readonly float[] randomPropValues = { 2, 3, 50, 15, 3, 2 };

    // The ten add-up missions and the six daily ones (one level each): name, what counts, then for each
    // level its total, reward and reward count.
    static readonly object[][] addUpMissions =
    {
        new object[] { "初出茅庐", MissionInfoType.PassLevel, 1, MissionRewardType.Coin, 500, 10, MissionRewardType.Diamond, 10, 50, MissionRewardType.Diamond, 30 },
        new object[] { "改装新手", MissionInfoType.UpdateMotor, 1, MissionRewardType.Coin, 300, 10, MissionRewardType.Diamond, 5, 30, MissionRewardType.Shield, 2 },
        new object[] { "道具达人", MissionInfoType.BuyProp, 5, MissionRewardType.StartSprint, 1, 20, MissionRewardType.Reserve, 2 },
        new object[] { "小有积蓄", MissionInfoType.GetCoin, 1000, MissionRewardType.Coin, 500, 10000, MissionRewardType.Diamond, 10 },
        new object[] { "桶滚高手", MissionInfoType.Roller, 10, MissionRewardType.Coin, 500, 50, MissionRewardType.Performance, 1 },
        new object[] { "螺旋高手", MissionInfoType.Spiral, 10, MissionRewardType.Coin, 500, 50, MissionRewardType.RevivalSprint, 1 },
        new object[] { "击倒之王", MissionInfoType.Knocked, 10, MissionRewardType.Coin, 500, 100, MissionRewardType.Diamond, 20 },
        new object[] { "赛场老将", MissionInfoType.PassLevel, 100, MissionRewardType.Diamond, 50 },
        new object[] { "改装狂人", MissionInfoType.UpdateMotor, 50, MissionRewardType.Diamond, 20, 100, MissionRewardType.Diamond, 50 },
        new object[] { "富甲一方", MissionInfoType.GetCoin, 50000, MissionRewardType.Diamond, 30 },
    };
    /// <summary>
    /// Same row layout as addUpMissions.
    /// </summary>
    static readonly object[][] dailyMissions =
    {
        new object[] { "每日比赛", MissionInfoType.PassLevel, 1, MissionRewardType.Diamond, 2 },
        new object[] { "每日金币", MissionInfoType.GetCoin, 500, MissionRewardType.Coin, 300 },
        new object[] { "每日击倒", MissionInfoType.Knocked, 5, MissionRewardType.Coin, 300 },
        new object[] { "每日桶滚", MissionInfoType.Roller, 3, MissionRewardType.Coin, 300 },
        new object[] { "每日螺旋", MissionInfoType.Spiral, 3, MissionRewardType.Coin, 300 },
        new object[] { "每日道具", MissionInfoType.BuyProp, 2, MissionRewardType.Shield, 1 },
    };

    /// <summary>
    /// A row is name, kind, then one triple per level: total, reward kind, reward count. index must
    /// be inside the chosen table.
    /// </summary>
    public static MissionData Mission(MissionData mission, MissionType type, int index)
    {
        object[] m = (type == MissionType.Add_Up ? addUpMissions : dailyMissions)[index];
        mission.missionIndex = index;
        mission.type = type;
        mission.missionName = (string)m[0];
        // 11 entries give 3 levels, 8 give 2, 5 give 1.
        mission.missinInfo = new MissionInfo[(m.Length - 2) / 3];
        for (int level = 0; level < mission.missinInfo.Length; level++)
        {
            mission.missinInfo[level] = new MissionInfo
            {
                type = (MissionInfoType)m[1],
                totalCount = (int)m[2 + level * 3],
                reward = new MissionReward { type = (MissionRewardType)m[3 + level * 3], rewardCount = (int)m[4 + level * 3] }
            };
        }
        return mission;
    }

    // The lottery: the two draws (cost type, cost, draws) and the prizes (name, kind, count, weight).
    public static readonly LotteryCostType[] lotteryCostTypes = { LotteryCostType.Coin, LotteryCostType.Diamond };
    /// <summary>
    /// The lottery arrays pair by index: one draw for 1000 coins, ten for 100 diamonds.
    /// </summary>
    public static readonly int[] lotteryCosts = { 1000, 100 };
    public static readonly int[] lotteryCounts = { 1, 10 };
    public static readonly string[] prizeNames = { "球棒", "铁链", "仙人掌" };
    public static readonly LotteryType[] prizeTypes = { LotteryType.Weapon, LotteryType.Weapon, LotteryType.Weapon };
    public static readonly int[] prizeCounts = { 0, 3, 3 };
    /// <summary>
    /// Weights add up to 100, so Cactus comes 60 times in 100.
    /// </summary>
    public static readonly int[] prizeWeights = { 5, 35, 60 };
    // The loading screen's tips.
    public static readonly string[] tips =
    {
        "长按氮气按钮可以持续加速", "升级赛车可以提高速度和刹车性能", "导弹会沿赛道追击前方的对手", "障碍模式中左右转向躲开障碍"
    };

    // The guide's steps and their hints: the tutorial race's, on the race's guide board, then the menu guide's.
    public static readonly GuideType[] guideSteps =
    {
        GuideType.START, GuideType.TURN_LEFT, GuideType.PRESS_NITRO, GuideType.PRESS_BRAKE, GuideType.TURN_RIGHT,
        GuideType.ATTACK, GuideType.SHOOT_MISSILE, GuideType.JUMP, GuideType.FINISH,
        GuideType.UPDATE_MOTOR, GuideType.END_UPDATE_MOTOR, GuideType.START_SELECT_WEAPON, GuideType.END_SELECT_WEAPON
    };
    /// <summary>
    /// Same index as guideSteps.
    /// </summary>
    public static readonly string[] guideHints =
    {
        "比赛开始！赛车会自动前进", "按住左转按钮向左转", "点击氮气按钮加速", "按住刹车按钮减速", "按住右转按钮向右转",
        "对手靠近时点击武器按钮攻击", "点击导弹按钮发射导弹", "前方跳台，冲过去！", "教学完成！去车库改装赛车吧",
        "点击一项性能免费升级", "升级完成！去比赛前的武器界面选一件武器", "点击购买一件武器，新手免费", "武器已选好，引导完成！"
    };
}
