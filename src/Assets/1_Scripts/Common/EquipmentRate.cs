/*
 * Rates the device by CPU core count: fewer than 2 is Low, exactly 2 is Mid, and more is Hight.
 * GetEPR computes this lazily, because the static field starts at None, the enum's zero value.
 */
using UnityEngine;

// 用来获取设备的性能，通过这个性能来进行道具表现的调整
public class EquipmentRate
{
    public static EquipmentRate.EPR currentEPR;
    public enum EPR
    {
        None,
        Low,
        Mid,
        Hight
    }

    // 初始化设备性能，判断记录
    public static void InitERP()
    {
        int coreNum = SystemInfo.processorCount;
        if (coreNum < 2)
        {
            currentEPR = EquipmentRate.EPR.Low;
        }
        else if (coreNum == 2)
        {
            currentEPR = EquipmentRate.EPR.Mid;
        }
        else
        {
            currentEPR = EquipmentRate.EPR.Hight;
        }
	}

    // 获取设备性能
    public static EquipmentRate.EPR GetEPR()
    {
        if (currentEPR == EquipmentRate.EPR.None)
        {
            EquipmentRate.InitERP();
	    }
	    return currentEPR;
    }
}
