/*
 * Static helpers for a game client: saved settings, display text, weighted random choice and
 * reward handling. Every typed Set/Get pair goes through SetDataString and GetDataString, which
 * store values in PlayerPrefs under a transformed key with an encrypted value. Typed values are
 * saved as their string form and parsed back on read. The reward methods share one integer
 * award-type code, 0 to 12. getRewardByType turns that code into text, getRewardSpriteName into an
 * icon, and setLocalRewardByType into InterfaceForServer calls built from current GameData totals,
 * so keep the three switches aligned when adding a type.
 */
using UnityEngine;
using System;

public class CommonUtil  {

    /// <summary>
    /// Shared by SetDataString and GetDataString; writes and reads must use the same key for stored
    /// values to come back.
    /// </summary>
    private const string encryptKey = "CHANGEME";
    /// <summary>
    /// 存储数据--string
    /// </summary>
    public static void SetDataString(string key, string value)
    {
        // The key name is also passed through GetMd5_16, so a plain PlayerPrefs lookup with the
        // readable name will not find the entry; always go through these helpers.
        PlayerPrefs.SetString(StringEncryption.GetMd5_16(key), StringEncryption.EncryptDES(value, encryptKey));
        // Saving at once writes the preference on every call instead of waiting for Unity to flush
        // it at quit.
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 获取数据--string
    /// </summary>
    public static string GetDataString(string key, string defaultValue)
    {
        string str = PlayerPrefs.GetString(StringEncryption.GetMd5_16(key), string.Empty);
        // A missing key comes back from PlayerPrefs as the empty string and maps to defaultValue;
        // anything else is treated as ciphertext and decrypted.
        if (str.Equals(string.Empty)) return defaultValue;
        return StringEncryption.DecryptDES(str, encryptKey);
    }
    //存储数据--int
    public static void SetDataInt(string key, int value)
    {
        // Stored as the value's default text form, e.g. 42 becomes "42", which GetDataInt parses
        // back.
        SetDataString(key, value + string.Empty);
    }
    //获取数据--int
    public static int GetDataInt(string key, int defaultValue)
    {
        // Asking for string.Empty as the default lets the typed getters tell a missing entry apart
        // from a stored value.
        string val = GetDataString(key, string.Empty);
        if (val.Equals(string.Empty)) return defaultValue;
        // int.Parse throws FormatException if the stored text is not an integer, so reading a key
        // saved with a different type throws instead of returning defaultValue.
        return int.Parse(val);
    }
    //存储数据--bool
    public static void SetDataBool(string key, bool value)
    {
        SetDataString(key, value + string.Empty);
    }
    //获取数据--bool
    public static bool GetDataBool(string key, bool defaultValue)
    {
        string val = GetDataString(key, string.Empty);
        if (val.Equals(string.Empty)) return defaultValue;
        // bool's text form is "True" or "False", which bool.Parse accepts regardless of case.
        return bool.Parse(val);
    }
    //存储数据--float
    public static void SetDataFloat(string key, float value)
    {
        SetDataString(key, value + string.Empty);
    }
    //获取数据--float
    public static float GetDataFloat(string key, float defaultValue)
    {
        string val = GetDataString(key, string.Empty);
        if (val.Equals(string.Empty)) return defaultValue;
        // Formatting on write and float.Parse on read both follow the current culture, so a round
        // trip relies on the same decimal separator at both times.
        return float.Parse(val);
    }
    //存储数据--double
    public static void SetDataDouble(string key, double value)
    {
        SetDataString(key, value + string.Empty);
    }
    //获取数据--double
    public static double GetDataDouble(string key, double defaultValue)
    {
        string val = GetDataString(key, string.Empty);
        if (val.Equals(string.Empty)) return defaultValue;
        return double.Parse(val);
    }

    /// <summary>
    /// 获取中文数字
    /// </summary>
    public static string GetChineseNum(int num)
    {
        // Only 1 to 10 have a numeral; any other number, including 0 and 11, yields the empty
        // string.
        string result = string.Empty;
        switch (num)
        {
            case 1:
                result = "一";
                break;
            case 2:
                result = "二";
                break;
            case 3:
                result = "三";
                break;
            case 4:
                result = "四";
                break;
            case 5:
                result = "五";
                break;
            case 6:
                result = "六";
                break;
            case 7:
                result = "七";
                break;
            case 8:
                result = "八";
                break;
            case 9:
                result = "九";
                break;
            case 10:
                result = "十";
                break;
            default:
                break;
        }
        return result;
    }

    /// <summary>
    /// Formats seconds as mm:ss.fff, truncating each part rather than rounding; e.g. 61.25f gives
    /// minute 1, second 1 and 250 ms, so "01:01.250". Minutes of 100 or more keep all their digits.
    /// </summary>
    public static string GetFormatTime(float time)
    {
        string minute = ((int)time / 60) + string.Empty;
        string second = ((int)time % 60) + string.Empty;
        string msecond = string.Empty + (int)((time - (int)time) * 1000);
        // Pads milliseconds to three digits: 5 becomes "005" and 45 becomes "045".
        if (msecond.Length < 2)
        {
            msecond = "00" + msecond;
        }
        else if (msecond.Length < 3)
        {
            msecond = "0" + msecond;
        }
        if (minute.Length < 2)
            minute = "0" + minute;
        if (second.Length < 2)
            second = "0" + second;
        return minute + ":" + second + "." + msecond;
    }

    /// <summary>
    /// 根据权重返回随机数
    /// </summary>
    public static int ChooseProbabilities(int[] probs)
    {
        // Picks an index with chance proportional to its weight. For example, {10, 30, 60} sums to
        // 100; a draw of 25 passes index 0 (25 >= 10, leaving 15) and stops at index 1, since 15 <
        // 30.
        int total = 0;

        foreach (int elem in probs)
        {
            total += elem;
        }

        // Random.value can return 1.0, making randomPoint equal to total, which no bucket catches;
        // that draw falls through to the last index.
        int randomPoint = (int)(UnityEngine.Random.value * total);

        for (int i = 0; i < probs.Length; i++)
        {
            // Strict less-than means a zero weight is never chosen inside the loop.
            if (randomPoint < probs[i])
            {
                return i;
            }
            else
            {
                randomPoint -= probs[i];
            }
        }
        // Also reached with an all-zero array, giving the last index, and with an empty array,
        // giving -1.
        return probs.Length - 1;

    }

    /// <summary>
    /// Map ids 0 to 11 each have their own button sprite; any other id falls back to the id-0
    /// sprite.
    /// </summary>
    public static string GetLevelMapSpriteByMapId(int Id)
    {
        string spriteName;
        switch (Id)
        {
            case 0:
                spriteName = "Button_Level_Bridge_1";
                break;
            case 1:
                spriteName = "Button_Level_Bridge_2";
                break;
            case 2:
                spriteName = "Button_Level_Bridge_3";
                break;
            case 3:
                spriteName = "Button_Level_City_1";
                break;
            case 4:
                spriteName = "Button_Level_City_2";
                break;
            case 5:
                spriteName = "Button_Level_City_3";
                break;
            case 6:
                spriteName = "Button_Level_Snow_1";
                break;
            case 7:
                spriteName = "Button_Level_Snow_2";
                break;
            case 8:
                spriteName = "Button_Level_Dust_1";
                break;
            case 9:
                spriteName = "Button_Level_Dust_2";
                break;
            case 10:
                spriteName = "Button_Level_Mountain_1";
                break;
            case 11:
                spriteName = "Button_Level_Mountain_2";
                break;
            default:
                spriteName = "Button_Level_Bridge_1";
                break;
        }
        return spriteName;
    }

    /// <summary>
    /// Motor ids 0 to 10 map to display names; unknown ids fall back to the id-0 name.
    /// </summary>
    public static string GetMotorNameByMotorId(int motorId)
    {
        string motorName;
        switch (motorId)
        {
            case 0:
                motorName = "D级豪爵郎";
                break;
            case 1:
                motorName = "D级力帆火刃";
                break;
            case 2:
                motorName = "C级川崎ER";
                break;
            case 3:
                motorName = "C级铃木隼";
                break;
            case 4:
                motorName = "C级雅马哈";
                break;
            case 5:
                motorName = "B级本田瑞影";
                break;
            case 6:
                motorName = "B级哈雷火龙";
                break;
            case 7:
                motorName = "A级宝马幻影";
                break;
            case 8:
                motorName = "A级道奇战斧";
                break;
            case 9:
                motorName = "A级法拉利V4";
                break;
            case 10:
                motorName = "S级创战纪";
                break;
            default:
                motorName = "D级豪爵郎";
                break;
        }
        return motorName;
    }

    /// <summary>
    /// Builds reward text from the shared award-type code. Most types append the count, but type 11
    /// reads awardCount as a motor id and type 12 reads it as a season count.
    /// </summary>
    public static string getRewardByType(int awardType, int awardCount)
    {
        string rewardString;
        switch (awardType)
        {
            case 0:
                rewardString = "金币 " + awardCount;
                break;
            case 1:
                rewardString = "钻石 " + awardCount;
                break;
            case 2:
                rewardString = "导弹道具 " + awardCount + " 个";
                break;
            case 3:
                rewardString = "开局冲刺 " + awardCount + " 个";
                break;
            case 4:
                rewardString = "氮气翻倍 " + awardCount + " 个";
                break;
            case 5:
                rewardString = "抵御伤害 " + awardCount + " 个";
                break;
            case 6:
                rewardString = "重置加速 " + awardCount + " 个";
                break;
            case 7:
                rewardString = "提升属性 " + awardCount + " 个";
                break;
            case 8:
                rewardString = "仙人掌武器 " + awardCount + " 个";
                break;
            case 9:
                rewardString = "链条武器 " + awardCount + " 个";
                break;
            case 10:
                rewardString = "棒球棍武器 " + awardCount + " 个";
                break;
            case 11:
                rewardString = CommonUtil.GetMotorNameByMotorId(awardCount);
                break;
            case 12:
                // GetChineseNum covers only 1 to 10, so a count outside that range leaves the
                // numeral blank.
                rewardString = "解锁前" + GetChineseNum(awardCount) + "赛季";
                break;
            default:
                rewardString = "奖励道具";
                break;
        }
        return rewardString;
    }

    /// <summary>
    /// Sends each reward as a new absolute total, the current GameData value plus awardCount; e.g.
    /// 200 gold plus a reward of 50 sends 250.
    /// </summary>
    public static void setLocalRewardByType(int awardType, int awardCount)
    {
        switch (awardType)
        {
            case 0:
                InterfaceForServer.GoldChange(GameData.goldCount + awardCount);
                break;
            case 1:
                InterfaceForServer.DiamondChange(GameData.diamondCount + awardCount);
                break;
            case 2:
                // Award types do not line up with prop slots: type 2 uses prop 6, while types 3 to
                // 7 use props 1 to 5.
                InterfaceForServer.PropCountChange(6, GameData.propDatas[6].propCount + awardCount);
                break;
            case 3:
                InterfaceForServer.PropCountChange(1, GameData.propDatas[1].propCount + awardCount);
                break;
            case 4:
                InterfaceForServer.PropCountChange(2, GameData.propDatas[2].propCount + awardCount);
                break;
            case 5:
                InterfaceForServer.PropCountChange(3, GameData.propDatas[3].propCount + awardCount);
                break;
            case 6:
                InterfaceForServer.PropCountChange(4, GameData.propDatas[4].propCount + awardCount);
                break;
            case 7:
                InterfaceForServer.PropCountChange(5, GameData.propDatas[5].propCount + awardCount);
                break;
            case 8:
                // Weapon slots run in reverse of award types: 8 uses weapon 3, 9 uses weapon 2 and
                // 10 uses weapon 1.
                InterfaceForServer.WeaponCountChange(3, GameData.weaponDatas[3].weaponCount + awardCount);
                break;
            case 9:
                InterfaceForServer.WeaponCountChange(2, GameData.weaponDatas[2].weaponCount + awardCount);
                break;
            case 10:
                InterfaceForServer.WeaponCountChange(1, GameData.weaponDatas[1].weaponCount + awardCount);
                break;
            case 11:
                // The current gold total is passed unchanged, and awardCount serves as the motor
                // id, matching type 11 in getRewardByType.
                InterfaceForServer.GoldUnlockMotor(GameData.goldCount, awardCount, false);
                break;
            case 12:
                // Unlocks seasons 0 through awardCount - 1, so a count of 3 calls SeasonUnlock for
                // 0, 1 and 2; a count of 0 or less unlocks none.
                for (int i = 0; i < awardCount; i++)
                {
                    InterfaceForServer.SeasonUnlock(i, false);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Icon per award type; type 12 has no case of its own and, like any unknown type, gets the
    /// default icon.
    /// </summary>
    public static string getRewardSpriteName(int awardType)
    {
        string rewardSpriteName;
        switch (awardType)
        {
            case 0:
                rewardSpriteName = "Icon_Gold";
                break;
            case 1:
                rewardSpriteName = "Icon_Gem";
                break;
            case 2:
                rewardSpriteName = "Icon_Prop_Missile";
                break;
            case 3:
                rewardSpriteName = "Icon_Prop_StartSprint";
                break;
            case 4:
                rewardSpriteName = "Icon_Prop_Reserve_Doubled";
                break;
            case 5:
                rewardSpriteName = "Icon_Prop_Shield";
                break;
            case 6:
                rewardSpriteName = "Icon_Prop_RevivalSprint";
                break;
            case 7:
                rewardSpriteName = "Icon_Prop_Performance";
                break;
            case 8:
                rewardSpriteName = "Icon_Weapon_Cactus_Small";
                break;
            case 9:
                rewardSpriteName = "Icon_Weapon_Chain_Small";
                break;
            case 10:
                rewardSpriteName = "Icon_Weapon_Bat_Small";
                break;
            case 11:
                rewardSpriteName = "Button_Reset_Motor_Icon";
                break;
            default:
                rewardSpriteName = "Icon_Top_Spree";
                break;
        }

        return rewardSpriteName;
    }

}
