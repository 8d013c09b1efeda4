/*
 * GameData keeps the game's shared state in static members: the string keys used for locally
 * stored settings, fixed counts and balance values, and fields that hold the player's progress in
 * memory. Each Load method builds fresh save-data arrays sized by the count constants and fills
 * them from UserAllInfo.allInfo. Some settings and the daily missions are read from local storage
 * through CommonUtil instead. VerificationData ties local storage to a device identifier and can
 * call PlayerPrefs.DeleteAll, so it belongs before the loads that read locally stored values.
 */
using UnityEngine;
using System.Collections;

public class GameData
{
    public const string LOGIN_COUNT = "LoginCount";
    public const string LOGIN_YEAR = "LoginYear";
    public const string LOGIN_WEEK_OF_YEAR = "LoginWeekOfYear";
    public const string LOGIN_DAY_OF_WEEK = "LoginDayOfWeek";

    public const string GAME_DATA_KEY = "GameDataKey";
    public const string GOLD_COUNT = "GoldCount";
    public const string DIAMOND_COUNT = "DiamondCount";

    //赛程持久化数据
    public const string SEASON = "Season";
    public const string LEVEL = "Level";
    public const string RANK = "Rank";
    public const string RECORD_TIME = "RecordTime";
    public const string NEW = "New";
    public const string TASK = "Task";
    public const string LOCK = "Lock";

    public const string MOTOR = "Motor";
    public const string HIRED = "Hired";
    public const string HIRED_TIMES = "HiredTimes";
    public const string HANDSEL = "Handsel";
    public const string UNIT = "Unit";

    public const string WEAPON = "Weapon";
    public const string PROP = "Prop";
    public const string COUNT = "Count";
    public const string FREE = "Free";

    /// <summary>
    /// These words are joined with a slot number to build the daily mission keys in
    /// LoadMissionData, for example DAILY + MISSION + 0 + INDEX gives "DailyMission0Index".
    /// </summary>
    public const string DAILY = "Daily";
    public const string MISSION = "Mission";
    public const string INDEX = "Index";
    public const string COIN_GET = "CoinGet";
    public const string ROLLER = "Roller";
    public const string SPIRAL = "Spiral";
    public const string KNOCKED = "Knocked";
    public const string BUY_PROP = "BuyProp";
    public const string UPDATE_MOTOR = "UpdateMotor";
    public const string PASS_LEVEL = "PassLevel";
    public const string STATE = "State";

    //杂项设置数据
    public const string IS_EFFECT_PAUSED = "isEffectPaused";
    public const string IS_MUSIC_PAUSED = "isMusicPaused";
    public const string IS_SHOCK_OPENED = "isShockOpened";
    public const string IS_BUTTION_MODE = "isButtonMode";
    public const string IS_AUTO_ATTACK = "isAutoAttack";
    public const string SENSITIVITY_VALUE = "sensitivityValue";
    public const string IS_FIRST_INTO_GAME = "isFirstIntoGame";
    public const string IS_NEED_MENU_GUIDE = "isNeedMenuGuide";
    public const string IS_NEED_UPDATE_GUIDE = "isNeedUpdateGuide";
    public const string HAS_GET_GUIDE_REWARD = "hasGetGuideReward";
    public const string HAS_BUY_FIRST_SPREE = "hasBuyFirstSpree";
    public const string IS_UPDATE_TIP_SEE = "isUpdateTipSee";
    public const string IS_FIRST_TIME_START = "isFirstTimeStart";
    public const string CLICK_MODE_BUTTON_TIMES = "clickModeButtonTimes";
    public const string HAS_EXCHANGED_360_SPREE = "hasExchanged360Spree";
    public const string SPREE = "Spree";
    public const string IS_NEED_POST = "isNeedPost";
    public const string IS_FIRST_LOGIN_NEED_SHOW = "isFirstLoginNeedShow";
    public const string SHOW = "Show";
    public const string FOREVER = "Forever";
    public const string RANDOM = "Random";




    public const string NickName = "NickName";



    public const int seasonCount = 6;
    public const int levelCount = 6;
    /// <summary>
    /// This equals the most a level can earn in LoadLevelData: three stars for first place plus one
    /// for each of the levelTaskCount tasks, so 3 + 2 = 5.
    /// </summary>
    public const int levelTotalStarCount = 5;
    public const int levelTaskCount = 2;
    public const int levelDefaultCoinRankFirst = 100;
    public const int levelDefaultCoinRankSecond = 80;
    public const int levelDefaultCoinRankThird = 60;
    public const int levelDefaultCoinRecordTime = 100;
    public const int levelDefaultCoinRoller = 7;
    public const int levelDefaultCoinSpiral = 8;
    public const int levelDefaultCoinKnocked = 5;
    public const int levelDefaultCoinNoDamage = 25;

    public const int motorCount = 11;
    public const int motorUnitCount = 4;
    public const float motorUnitMaxValue = 1000f;
    public const float motorEngineMaxValue = 185f;
    public const float motorNitrogenMaxValue = 20;
    public const float motorEngineBaseValue = 90f;
    public const float motorBrakeBaseValue = 500f;
    public const float motorNitrogenBaseValue = 150f;
    public const float motorTireBaseValue = 45f;

    public const int rebateBase = 1;

    public const int weaponCount = 4;

    public const int propCount = 7;

    public const int missionCount = 10;
    public const int dailyMissionCount = 3;
    /// <summary>
    /// The number of daily missions to pick from; LoadMissionData needs it to be at least
    /// dailyMissionCount, or the draw of distinct missions can never finish.
    /// </summary>
    public const int allDailyMissionCount = 6;

    public const int defaultGoldCount = 0;
    public const int defaultDiamondCount = 0;
    public const int guideGoldCount = 500;
    public const int guideDiamondCount = 20;
    public const int unLockLevelBase = 50;

    public const float missileCDTime = 2f;

    public const float baseNitrogenValue = 20f;
    public const float baseMissRate = 0.02f;
    public const float baseKnockoutTime = 25f;
    public const float baseKnockoutWarnTime = 10f;

    public const float showMotorPromoRate = 0.4f;
    public const int defaultClickModeButtonTimes = 2;

    /// <summary>
    /// Holds the identifier picked by VerificationData, the IMSI or else the IMEI.
    /// </summary>
    public static string key;
    public static int seasonShowIndex = 0;
    /// <summary>
    /// Filled by LoadLevelData with seasonCount entries; the star totals stored here and in
    /// allStarCount are worked out while loading.
    /// </summary>
    public static SeasonSaveData[] seasonDatas;
    public static LevelData selectedLevel;
    public static int allStarCount;

    public static int motorShowIndex = 0;
    /// <summary>
    /// Filled by LoadMotorData with motorCount entries, each with motorUnitCount unit grades.
    /// </summary>
    public static MotorSaveData[] motorDatas;
    public static MotorData selectedMotor;
    public static int motorHandselIndex;

    public static int weaponShowIndex = 0;
    public static WeaponSaveData[] weaponDatas;
    public static WeaponData selectedWeapon;

    public static PropInfo randomProp;
    public static int randomPropIndex;
    public static PropSaveData[] propDatas;
    public static PropSelectedInfo selectedProp;


    public static MissionSaveData[] missionDatas;
    public static DailyMissionSaveData[] dailyMissionDatas;
    

    public static int goldCount;
    public static int diamondCount;

    public static bool isEffectPaused;
    public static bool isMusicPaused;
    public static bool isShockOpened = true;
    public static bool isButtonMode = true;
    public static bool isAutoAttack = true;
    public static float sensitivityValue;
    public static bool isFirstIntoGame = true;
    public static bool isNeedMenuGuide = true;
    public static bool isNeedUpdateGuide = true;
    public static bool useMissileEnable = true;
    public static bool hasGetGuideReward;
    public static bool hasBuyFirstSpree;
    public static bool isUpdateTipSee = true;
    public static bool isFirstTimeStart = true;
    public static int clickModeButtonTimes;
    public static bool hasExchanged360Spree;

    public static bool isStartToPlay;
    public static bool isShowDialog;
    public static int nowCompetitionArrayPostion = -1;
    public static int nowCompetitionRewardArrayPos = -1;
    public static bool isTurnRight;
    public static bool isTurnLeft;
    public static bool isPlayAnimation;
    public static bool isInGuideScene;
    public static bool isShowMenuGuide;
    public static bool isFromMotorView;
    public static bool isMotorPromo;
    public static bool isTryToBuyMotor;
    public static bool isLoadComp;
    public static bool IsNeedPost;
    public static bool isFirstLoginNeedShow =false;
    public static bool isInputedNickName;
    public static bool hasExchangeReward;
    public static System.Collections.ArrayList allNoticeInfoID;
    public static System.Collections.ArrayList readNoticeInfoID;
    public static bool existNickName = false;
    public static float timeOut;
    /// <summary>
    /// Keeps local data bound to one device identifier: it wipes all PlayerPrefs when the stored
    /// identifier is missing or matches neither the current IMSI nor the current IMEI, then saves
    /// the current one.
    /// </summary>
    public static void VerificationData()
    {
        //华为手机号设置了pin码会为null 联通手机号好像也为null
        key = string.IsNullOrEmpty(Client.ClientLogin.ins.IMSI) ? Client.ClientLogin.ins.IMEI : Client.ClientLogin.ins.IMSI;
        // The current key is the default, so when nothing is stored yet savedBy equals key; that
        // passes the check below unless both IMSI and IMEI are empty.
        string savedBy = CommonUtil.GetDataString(GAME_DATA_KEY, key);
        // The stored value is accepted if it equals either identifier. For example, with "A"
        // stored, the current IMSI empty and the IMEI "B", neither matches, so PlayerPrefs is
        // wiped.
        if (string.IsNullOrEmpty(savedBy) || (!savedBy.Equals(Client.ClientLogin.ins.IMSI) && !savedBy.Equals(Client.ClientLogin.ins.IMEI)))
        {
            PlayerPrefs.DeleteAll();
        }
        // Written on every call, so the identifier chosen this run becomes the one checked on the
        // next launch.
        CommonUtil.SetDataString(GAME_DATA_KEY, key);
    }

    /// <summary>
    /// Currency comes from the account info held in UserAllInfo.allInfo, not from local storage.
    /// </summary>
    public static void LoadStoreData()
    {
        goldCount = UserAllInfo.allInfo.gold;
	   diamondCount = UserAllInfo.allInfo.diamond;
    }

    /// <summary>
    /// randomPropIndex is stored locally and reads as -1 when no value is saved; the prop counts
    /// and free flags are copied from the account info, which must hold at least propCount entries.
    /// </summary>
    public static void LoadPropData()
    {
        randomPropIndex = CommonUtil.GetDataInt("RandomPropIndex", -1);
        propDatas = new PropSaveData[propCount];
        for (int i = 0; i < GameData.propCount; i++)
        {
            propDatas[i] = new PropSaveData();
            propDatas[i].propCount = UserAllInfo.allInfo.propDatas[i].propCount;
            propDatas[i].isFree = UserAllInfo.allInfo.propDatas[i].isFree;
        }

    }

    /// <summary>
    /// Copies each weapon's count and forever flag from the account info. weaponShowIndex takes the
    /// account's value only if some weapon has a count above zero or is forever; otherwise it keeps
    /// whatever it held before, 0 at start.
    /// </summary>
    public static void LoadWeaponData()
    {
        weaponDatas = new WeaponSaveData[weaponCount];
        for (int i = 0; i < GameData.weaponCount; i++)
        {
            weaponDatas[i] = new WeaponSaveData();
            weaponDatas[i].weaponCount = UserAllInfo.allInfo.weaponDatas[i].weaponCount;
            weaponDatas[i].isForever = UserAllInfo.allInfo.weaponDatas[i].isForever;
            if (weaponDatas[i].weaponCount > 0 || weaponDatas[i].isForever)
            {
                weaponShowIndex = UserAllInfo.allInfo.weaponShowIndex;
            }
        }
        
    }

    /// <summary>
    /// For each of the motorCount motors this copies the lock, hire and handsel state, the hire
    /// count and every unit grade. The account info must supply that many motors and, for each,
    /// motorUnitCount units.
    /// </summary>
    public static void LoadMotorData()
    {
        motorDatas = new MotorSaveData[motorCount];
        for (int i = 0; i < GameData.motorCount; i++)
        {
            motorDatas[i] = new MotorSaveData();
            motorDatas[i].isLock = UserAllInfo.allInfo.userMotorDatas[i].islock;
            motorDatas[i].isHired = UserAllInfo.allInfo.userMotorDatas[i].isHired;
            motorDatas[i].hiredTimes = UserAllInfo.allInfo.userMotorDatas[i].hiredTimes;
            motorDatas[i].isHandsel = UserAllInfo.allInfo.userMotorDatas[i].isHandsel;

            motorDatas[i].motorUnits = new MotorUnit[motorUnitCount];
            for (int j = 0; j < motorUnitCount; j++)
            {
                motorDatas[i].motorUnits[j] = new MotorUnit();
                motorDatas[i].motorUnits[j].unitGrade = UserAllInfo.allInfo.userMotorDatas[i].MotorUnits[j].unitGrade;
            }
        }
        motorShowIndex = UserAllInfo.allInfo.motorShowIndex;
    }

    /// <summary>
    /// Rebuilds every season and level and recounts stars from scratch. allStarCount is reset
    /// first, so calling this again does not add to an old total.
    /// </summary>
    public static void LoadLevelData()
    {
        seasonDatas = new SeasonSaveData[seasonCount];
        allStarCount = 0;
        for (int i = 0; i < GameData.seasonCount; i++)
        {
            seasonDatas[i] = new SeasonSaveData();
            seasonDatas[i].isLock = UserAllInfo.allInfo.seasonDatas[i].isLock;
            seasonDatas[i].starCount = 0;
            seasonDatas[i].levelDatas = new LevelSaveData[levelCount];
            for (int j = 0; j < GameData.levelCount; j++)
            {
                seasonDatas[i].levelDatas[j] = new LevelSaveData();
                seasonDatas[i].levelDatas[j].starCount = 0;

                seasonDatas[i].levelDatas[j].playerRank = UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].playerRank;
                seasonDatas[i].levelDatas[j].recordTime = UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].recordTime;
                // Finishing rank gives stars: rank 1 gives 4 - 1 = 3, rank 2 gives 2, rank 3 gives
                // 1. Any rank outside 1 to 3, including 0, gives none.
                seasonDatas[i].levelDatas[j].starCount += UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].playerRank <= 3 && UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].playerRank >= 1 ? (4 - UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].playerRank) : 0;

                seasonDatas[i].levelDatas[j].isLock = UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].isLock;
                seasonDatas[i].levelDatas[j].isNew = UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].isNew;
                seasonDatas[i].levelDatas[j].tasks = new LevelTask[levelTaskCount];
                for (int k = 0; k < GameData.levelTaskCount; k++)
                {
                    seasonDatas[i].levelDatas[j].tasks[k] = new LevelTask();
                    seasonDatas[i].levelDatas[j].tasks[k].isFinished = UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].tasks[k].isFinished;
                    if (seasonDatas[i].levelDatas[j].tasks[k].isFinished)
                    {
                        // Each finished task adds one more star. For example, rank 2 with one of
                        // two tasks finished gives 2 + 1 = 3 stars.
                        seasonDatas[i].levelDatas[j].starCount++;
                    }
                }
                // Level stars add up into the season total, and season totals add up into
                // allStarCount below.
                seasonDatas[i].starCount += seasonDatas[i].levelDatas[j].starCount;
            }
            allStarCount += seasonDatas[i].starCount;
        }
        seasonShowIndex = UserAllInfo.allInfo.seasonShowIndex;
    }

    /// <summary>
    /// Main missions are copied from the account info, while the three daily missions live only in
    /// local storage under per-slot keys. When RewardDate reports a new reward day, fresh daily
    /// missions are drawn and saved; otherwise the saved ones are read back.
    /// </summary>
    public static void LoadMissionData()
    {
        missionDatas = new MissionSaveData[missionCount];
        for (int i = 0; i < GameData.missionCount; i++)
        {
            missionDatas[i] = new MissionSaveData();
            missionDatas[i].missionLevel = UserAllInfo.allInfo.missionDatas[i].missionLevel;
            missionDatas[i].exeCount = UserAllInfo.allInfo.missionDatas[i].exeCount;
            missionDatas[i].state = UserAllInfo.allInfo.missionDatas[i].state;
        }
        dailyMissionDatas = new DailyMissionSaveData[dailyMissionCount];
        for (int i = 0; i < GameData.dailyMissionCount; i++)
        {
            dailyMissionDatas[i] = new DailyMissionSaveData();
        }

        // Runs before the daily check, so it is called on both paths.
        MissionDataCollector.LoadCollectorData();
        if (RewardDate.sharedInstance().isTodayReward())
        {
            //每天重新刷新三个每日任务
            for (int i = 0; i < GameData.dailyMissionCount; i++)
            {
                // Random.Range with int arguments leaves out the upper bound, so this draws an
                // index from 0 to allDailyMissionCount - 1, that is 0 to 5.
                dailyMissionDatas[i].missionIndex = Random.Range(0, GameData.allDailyMissionCount);
                for (int j = 0; j < i; j++)
                {
                    if (dailyMissionDatas[i].missionIndex == dailyMissionDatas[j].missionIndex)
                    {
                        // When the index repeats an earlier slot, stepping i back makes the loop
                        // redraw the same slot. The three slots therefore always end up with
                        // distinct indices, which is only possible because 6 is at least 3.
                        i--;
                        break;
                    }
                }
            }
            for (int i = 0; i < GameData.dailyMissionCount; i++)
            {
                // Every new daily mission starts at level 0 with no progress and state Undone, and
                // each field is saved right away so the else branch can read it back later that
                // day.
                dailyMissionDatas[i].missionData = new MissionSaveData();
                dailyMissionDatas[i].missionData.missionLevel = 0;
                dailyMissionDatas[i].missionData.exeCount = 0;
                dailyMissionDatas[i].missionData.state = MissionState.Undone;
                CommonUtil.SetDataInt(DAILY + MISSION + i + INDEX, dailyMissionDatas[i].missionIndex);
                CommonUtil.SetDataInt(DAILY + MISSION + i + LEVEL, dailyMissionDatas[i].missionData.missionLevel);
                CommonUtil.SetDataInt(DAILY + MISSION + i + COUNT, dailyMissionDatas[i].missionData.exeCount);
                CommonUtil.SetDataInt(DAILY + MISSION + i + STATE, (int)dailyMissionDatas[i].missionData.state);
            }
        }
        else
        {
            for (int i = 0; i < GameData.dailyMissionCount; i++)
            {
                dailyMissionDatas[i].missionData = new MissionSaveData();
                // When nothing is saved, slot i falls back to mission index i, level and count
                // fall back to 0, and state falls back to the enum value 0.
                dailyMissionDatas[i].missionIndex = CommonUtil.GetDataInt(DAILY + MISSION + i + INDEX, i);
                dailyMissionDatas[i].missionData.missionLevel = CommonUtil.GetDataInt(DAILY + MISSION + i + LEVEL, 0);
                dailyMissionDatas[i].missionData.exeCount = CommonUtil.GetDataInt(DAILY + MISSION + i + COUNT, 0);
                dailyMissionDatas[i].missionData.state = (MissionState)CommonUtil.GetDataInt(DAILY + MISSION + i + STATE, 0);
            }
        }
    }

    /// <summary>
    /// Sound, vibration, control mode and sensitivity come from local storage with defaults, while
    /// the guide and first-run flags come from the account's SettingDatas.
    /// </summary>
    public static void LoadSetData()
    {
        // When BillingManager asks for muting, both effects and music take its MuteGame value and
        // the locally saved sound settings are ignored.
        if (BillingManager.instance.isMuteGame())
        {
            isEffectPaused = BillingManager.instance.MuteGame();
            isMusicPaused = BillingManager.instance.MuteGame();
        }
        else
        {
            isEffectPaused = CommonUtil.GetDataBool(IS_EFFECT_PAUSED, false);
            isMusicPaused = CommonUtil.GetDataBool(IS_MUSIC_PAUSED, false);
        }
        isShockOpened = CommonUtil.GetDataBool(IS_SHOCK_OPENED, true);
        isButtonMode = CommonUtil.GetDataBool(IS_BUTTION_MODE, true);
        isAutoAttack = CommonUtil.GetDataBool(IS_AUTO_ATTACK, true);
        // Sensitivity defaults to 0.5 when no value has been saved.
        sensitivityValue = CommonUtil.GetDataFloat(SENSITIVITY_VALUE, 0.5f);
        isFirstIntoGame = UserAllInfo.allInfo.SettingDatas.isFirstIntoGame;
        isNeedMenuGuide = UserAllInfo.allInfo.SettingDatas.isNeedMenuGuide;
        isNeedUpdateGuide = UserAllInfo.allInfo.SettingDatas.isNeedUpdateGuide;
        hasGetGuideReward = UserAllInfo.allInfo.SettingDatas.hasGetGuideReward;
        hasBuyFirstSpree = UserAllInfo.allInfo.SettingDatas.hasBuyFirstSpree;
        isUpdateTipSee = UserAllInfo.allInfo.SettingDatas.isUpdateTipsee;
        isFirstTimeStart = UserAllInfo.allInfo.SettingDatas.isFirstTimesStart;
        // The click count defaults to 0 when nothing is saved, not to defaultClickModeButtonTimes.
        clickModeButtonTimes = CommonUtil.GetDataInt(CLICK_MODE_BUTTON_TIMES, 0);
        hasExchanged360Spree = CommonUtil.GetDataBool(HAS_EXCHANGED_360_SPREE, false);

    }

}
