/*
 * Reports game activity to the Umeng analytics SDK. Start sets up the SDK once with the inspector
 * values for app key, channel and logging. The static helpers don't check that Start has run. The
 * money helpers turn diamond and yuan prices into a gold figure using the CostInfo rates, so every
 * amount reaches the SDK in one unit. The level, guide and page helpers turn a game value into a
 * fixed name string and choose the SDK's start, finish, fail, begin or end call.
 */
using UnityEngine;

using Umeng;

public class GameAnalytics : MonoBehaviour
{
    /// <summary>
    /// These three fields are read only in Start, so changing them in the inspector at run time
    /// does not affect the session already started.
    /// </summary>
    public string UMAppKey = "App Key";
    public string ChannelId = "Channel Id";
    public bool isLogEnable = true;
    // Use this for initialization
    void Start ()
    {
        // The key and channel go in first, and the log flag is applied after them.
        Analytics.StartWithAppKeyAndChannelId(this.UMAppKey, this.ChannelId);
        Analytics.SetLogEnabled(this.isLogEnable);
    }

    /// <summary>
    /// 统计获得道具
    /// </summary>
    /// <param name="item">道具ID</param>
    /// <param name="amount">购买数量</param>
    /// <param name="type">消费类型</param>
    /// <param name="price">消费价格</param>
    /// <param name="source">金币获得类型</param>
    public static void PropBonusAnaytics(string item, int amount, CostType type, double price, GA.BonusSource source)
    {
        // A gold price is passed on unchanged. A diamond price is multiplied by DiamondToGold, and
        // a yuan price by YuanToDiamond and then DiamondToGold. For example, with rates of 10 and
        // 100, a price of 6 yuan is reported as 6000. Any other CostType sends nothing.
        switch (type)
        {
            case CostType.Gold:
                GA.Bonus(item, amount, price, source);
                break;
            case CostType.Diamond:
                GA.Bonus(item, amount, price * CostInfo.DiamondToGold, source);
                break;
            case CostType.Yuan:
                GA.Bonus(item, amount, price * CostInfo.YuanToDiamond * CostInfo.DiamondToGold, source);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 统计获取货币
    /// </summary>
    /// <param name="coinCount">获取货币的数量</param>
    /// <param name="type">消费类型</param>
    /// <param name="source">获得来源</param>
    public static void CoinBonusAnaytics(int coinCount, CostType type, Umeng.GA.BonusSource source)
    {
        // Uses the same conversion as PropBonusAnaytics, but calls the Bonus overload without an
        // item, so only the converted currency amount and its source are recorded.
        switch (type)
        {
            case CostType.Gold:
                Umeng.GA.Bonus(coinCount, source);
                break;
            case CostType.Diamond:
                Umeng.GA.Bonus(coinCount * CostInfo.DiamondToGold, source);
                break;
            case CostType.Yuan:
                Umeng.GA.Bonus(coinCount * CostInfo.YuanToDiamond * CostInfo.DiamondToGold, source);
                break;
            default:
                break;
        }
    }

    //统计事件
    public static void EventAnaytics(string eventId)
    {
        // The event id is passed through unchanged, with no extra attributes or count.
        Analytics.Event(eventId);
    }

    /// <summary>
    /// 统计购买道具
    /// </summary>
    /// <param name="item">道具id</param>
    /// <param name="type">购买类型</param>
    /// <param name="price">购买价格</param>
    public static void BuyPropAnaytics(string item, CostType type, double price)
    {
        // A purchase is always reported with a quantity of 1, so a multi-item purchase needs one
        // call per item or a different call.
        switch (type)
        {
            case CostType.Gold:
                GA.Buy(item, 1, price);
                break;
            case CostType.Diamond:
                GA.Buy(item, 1, price * CostInfo.DiamondToGold);
                break;
            case CostType.Yuan:
                // Unlike gold and diamond purchases, a yuan purchase is reported as a payment. The
                // raw yuan price is the cash amount, the gold equivalent is the virtual amount,
                // and the pay source is always the same fixed value.
                GA.Pay(price, GA.PaySource.移动, item, 1, price * CostInfo.YuanToDiamond * CostInfo.DiamondToGold);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 统计使用道具
    /// </summary>
    /// <param name="item">道具id</param>
    /// <param name="type">购买类型</param>
    /// <param name="price">购买价格</param>
    public static void UsePropAnaytics(string item, CostType type, double price)
    {
        // Usage is always reported with a quantity of 1. Unlike BuyPropAnaytics, the yuan case
        // goes through Use rather than Pay, so no payment is recorded.
        switch (type)
        {
            case CostType.Gold:
                GA.Use(item, 1, price);
                break;
            case CostType.Diamond:
                GA.Use(item, 1, price * CostInfo.DiamondToGold);
                break;
            case CostType.Yuan:
                GA.Use(item, 1, price * CostInfo.YuanToDiamond * CostInfo.DiamondToGold);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 统计关卡的情况
    /// </summary>
    /// <param name="seasonIndex">关卡季度</param>
    /// <param name="levelIndex">关卡数</param>
    /// <param name="isFinish">是开始关卡还是结束了关卡</param>
    /// <param name="isFail">是失败了还是成功通关了</param>
    public static void LevelAnalytics(int seasonIndex, int levelIndex, bool isFinish, bool isFail)
    {
        // The level name is built as "Level_" + season + "_" + level. For example, season 2, level
        // 5 gives "Level_2_5". When isFinish is false, isFail is ignored and a start is reported.
        // The same string is built in every branch, so the start and the finish or fail carry the
        // same name.
        if (isFinish)
        {
            if (isFail)
            {
                GA.FailLevel("Level_" + seasonIndex + "_" + levelIndex);
            }
            else
            {
                GA.FinishLevel("Level_" + seasonIndex + "_" + levelIndex);
            }
        }
        else
        {
            GA.StartLevel("Level_" + seasonIndex + "_" + levelIndex);
        }
    }
    /// <summary>
    /// 统计菜单打开次数
    /// </summary>
    /// <param name="type">菜单类型</param>
    /// <param name="isEnd">界面是开始界面还是结束界面</param>
    public static void PageAnalytics(MenuType type, bool isEnd)
    {
        // Each MenuType gets the same name here as in the begin branch below. A new menu type must
        // be added to both switches with an identical string, or its begin and end will carry
        // different names. Types not listed are silently ignored.
        if (isEnd) // 界面结束
        {
            switch (type)
            {
                case MenuType.MAIN:
                    Analytics.PageEnd("主界面");
                    break;
                case MenuType.LEVEL:
                    Analytics.PageEnd("关卡选择");
                    break;
                case MenuType.GARAGE:
                    Analytics.PageEnd("车库");
                    break;
                case MenuType.MOTOR_UPDATE:
                    Analytics.PageEnd("赛车升级");
                    break;
                case MenuType.OPTION:
                    Analytics.PageEnd("系统选项");
                    break;
                case MenuType.STORE:
                    Analytics.PageEnd("货币商城");
                    break;
                case MenuType.PROP:
                    Analytics.PageEnd("道具选择");
                    break;
                case MenuType.MISSION:
                    Analytics.PageEnd("任务");
                    break;
                case MenuType.MOTOR_VIEW:
                    Analytics.PageEnd("赛车预览");
                    break;
                case MenuType.LEVEL_INFO:
                    Analytics.PageEnd("关卡信息");
                    break;
                case MenuType.LOTTERY:
                    Analytics.PageEnd("抽奖");
                    break;
                case MenuType.START_LOAD:
                    Analytics.PageEnd("开始加载");
                    break;
                case MenuType.WEAPON:
                    Analytics.PageEnd("武器选择");
                    break;
                case MenuType.PLAY:
                    Analytics.PageEnd("重力游戏界面");
                    break;
                case MenuType.PAUSE:
                    Analytics.PageEnd("游戏暂停");
                    break;
                case MenuType.OVER:
                    Analytics.PageEnd("游戏结束");
                    break;
                case MenuType.COUNT_DOWN:
                    Analytics.PageEnd("游戏开始倒计时");
                    break;
                case MenuType.BACK_LOAD:
                    Analytics.PageEnd("返回菜单加载");
                    break;
                case MenuType.GAME_OPTION:
                    Analytics.PageEnd("游戏中系统选项");
                    break;
                case MenuType.BUTTON_PLAY:
                    Analytics.PageEnd("按键游戏界面");
                    break;
                case MenuType.DAMAGE:
                    Analytics.PageEnd("游戏损坏");
                    break;
                case MenuType.KNOCKED:
                    Analytics.PageEnd("游戏K.O.");
                    break;
                default:
                    break;
            }
        }
        else // 界面开始
        {
            // The names in this begin branch mirror the end branch above, one for one.
            switch (type)
            {
                case MenuType.MAIN:
                    Analytics.PageBegin("主界面");
                    break;
                case MenuType.LEVEL:
                    Analytics.PageBegin("关卡选择");
                    break;
                case MenuType.GARAGE:
                    Analytics.PageBegin("车库");
                    break;
                case MenuType.MOTOR_UPDATE:
                    Analytics.PageBegin("赛车升级");
                    break;
                case MenuType.OPTION:
                    Analytics.PageBegin("系统选项");
                    break;
                case MenuType.STORE:
                    Analytics.PageBegin("货币商城");
                    break;
                case MenuType.PROP:
                    Analytics.PageBegin("道具选择");
                    break;
                case MenuType.MISSION:
                    Analytics.PageBegin("任务");
                    break;
                case MenuType.MOTOR_VIEW:
                    Analytics.PageBegin("赛车预览");
                    break;
                case MenuType.LEVEL_INFO:
                    Analytics.PageBegin("关卡信息");
                    break;
                case MenuType.LOTTERY:
                    Analytics.PageBegin("抽奖");
                    break;
                case MenuType.START_LOAD:
                    Analytics.PageBegin("开始加载");
                    break;
                case MenuType.WEAPON:
                    Analytics.PageBegin("武器选择");
                    break;
                case MenuType.PLAY:
                    Analytics.PageBegin("重力游戏界面");
                    break;
                case MenuType.PAUSE:
                    Analytics.PageBegin("游戏暂停");
                    break;
                case MenuType.OVER:
                    Analytics.PageBegin("游戏结束");
                    break;
                case MenuType.COUNT_DOWN:
                    Analytics.PageBegin("游戏开始倒计时");
                    break;
                case MenuType.BACK_LOAD:
                    Analytics.PageBegin("返回菜单加载");
                    break;
                case MenuType.GAME_OPTION:
                    Analytics.PageBegin("游戏中系统选项");
                    break;
                case MenuType.BUTTON_PLAY:
                    Analytics.PageBegin("按键游戏界面");
                    break;
                case MenuType.DAMAGE:
                    Analytics.PageBegin("游戏损坏");
                    break;
                case MenuType.KNOCKED:
                    Analytics.PageBegin("游戏K.O.");
                    break;
                default:
                    break;
            }
        }
    }


    /// <summary>
    /// 统计教学关卡的情况
    /// </summary>
    public static void GuideLevelAnalytics(GuideType type, bool isFinish)
    {
        // Guide steps are reported through the level calls under "Guide_Level_" names. Some names
        // are shortened, for example START_SELECT_WEAPON becomes "Guide_Level_StartWeapon". There
        // is no fail case, so a guide step can only be started or finished.
        if (isFinish)
        {
            switch (type)
            {
                case GuideType.START:
                    GA.FinishLevel("Guide_Level_Start");
                    break;
                case GuideType.TURN_LEFT:
                    GA.FinishLevel("Guide_Level_TurnLeft");
                    break;
                case GuideType.PRESS_NITRO:
                    GA.FinishLevel("Guide_Level_PressNitro");
                    break;
                case GuideType.PRESS_BRAKE:
                    GA.FinishLevel("Guide_Level_PressBrake");
                    break;
                case GuideType.TURN_RIGHT:
                    GA.FinishLevel("Guide_Level_TurnRight");
                    break;
                case GuideType.ATTACK:
                    GA.FinishLevel("Guide_Level_Attack");
                    break;
                case GuideType.SHOOT_MISSILE:
                    GA.FinishLevel("Guide_Level_ShootMissile");
                    break;
                case GuideType.JUMP:
                    GA.FinishLevel("Guide_Level_Jump");
                    break;
                case GuideType.FINISH:
                    GA.FinishLevel("Guide_Level_Finish");
                    break;
                case GuideType.CLICK_WEAPON:
                    GA.FinishLevel("Guide_Level_ClickWeapon");
                    break;
                case GuideType.START_SELECT_WEAPON:
                    GA.FinishLevel("Guide_Level_StartWeapon");
                    break;
                case GuideType.SELECT_WEAPON:
                    GA.FinishLevel("Guide_Level_SelectWeapon");
                    break;
                case GuideType.END_SELECT_WEAPON:
                    GA.FinishLevel("Guide_Level_EndWeapon");
                    break;
                default:
                    break;
            }
        }
        else
        {
            // The names here must match the finish branch above, case for case, so that a step's
            // start and finish share one name. Unlisted GuideType values report nothing.
            switch (type)
            {
                case GuideType.START:
                    GA.StartLevel("Guide_Level_Start");
                    break;
                case GuideType.TURN_LEFT:
                    GA.StartLevel("Guide_Level_TurnLeft");
                    break;
                case GuideType.PRESS_NITRO:
                    GA.StartLevel("Guide_Level_PressNitro");
                    break;
                case GuideType.PRESS_BRAKE:
                    GA.StartLevel("Guide_Level_PressBrake");
                    break;
                case GuideType.TURN_RIGHT:
                    GA.StartLevel("Guide_Level_TurnRight");
                    break;
                case GuideType.ATTACK:
                    GA.StartLevel("Guide_Level_Attack");
                    break;
                case GuideType.SHOOT_MISSILE:
                    GA.StartLevel("Guide_Level_ShootMissile");
                    break;
                case GuideType.JUMP:
                    GA.StartLevel("Guide_Level_Jump");
                    break;
                case GuideType.FINISH:
                    GA.StartLevel("Guide_Level_Finish");
                    break;
                case GuideType.CLICK_WEAPON:
                    GA.StartLevel("Guide_Level_ClickWeapon");
                    break;
                case GuideType.START_SELECT_WEAPON:
                    GA.StartLevel("Guide_Level_StartWeapon");
                    break;
                case GuideType.SELECT_WEAPON:
                    GA.StartLevel("Guide_Level_SelectWeapon");
                    break;
                case GuideType.END_SELECT_WEAPON:
                    GA.StartLevel("Guide_Level_EndWeapon");
                    break;
                default:
                    break;
            }
        }
    }
}
