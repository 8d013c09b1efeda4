using UnityEngine;

/// <summary>
/// 车库中的赛车展示：按展示顺序逐台显示赛车
/// </summary>
public class MotorShowController : MonoBehaviour
{
    // 展示顺序的赛车，每台带 MotorData
    public GameObject[] Motors;

    // 升级时的光效
    public GameObject updateGlow;

    public int showIndex;

    public MotorData GetMotorData(int index)
    {
        if (index < 0 || index >= Motors.Length)
        {
            return null;
        }
        return Motors[index].GetComponent<MotorData>();
    }

    // 按 GameData.motorDatas 的序号（motorIndex）取赛车
    public MotorData GetMotorDataByRealIndex(int realIndex)
    {
        for (int i = 0; i < Motors.Length; i++)
        {
            MotorData motorData = Motors[i].GetComponent<MotorData>();
            if (motorData.motorIndex == realIndex)
            {
                return motorData;
            }
        }
        return null;
    }

    public void ShowByIndex(int index)
    {
        showIndex = index >= 0 && index < Motors.Length ? index : 0;
        for (int i = 0; i < Motors.Length; i++)
        {
            Motors[i].SetActive(i == showIndex);
        }
        GameData.motorShowIndex = UserAllInfo.allInfo.motorShowIndex = showIndex;
        CommonUtil.SetDataInt("MotorShowIndex", GameData.motorShowIndex);
    }

    public void ShowByRealIndex(int realIndex)
    {
        for (int i = 0; i < Motors.Length; i++)
        {
            if (Motors[i].GetComponent<MotorData>().motorIndex == realIndex)
            {
                ShowByIndex(i);
                return;
            }
        }
    }

    public void ShowNext()
    {
        ShowByIndex((showIndex + 1) % Motors.Length);
    }

    public void ShowPre()
    {
        ShowByIndex((showIndex + Motors.Length - 1) % Motors.Length);
    }

    public MotorData SelectedMotor()
    {
        return GetMotorData(showIndex);
    }

    // 显示最后一台已解锁的赛车
    public void ShowLastUnLock()
    {
        for (int i = Motors.Length - 1; i >= 0; i--)
        {
            if (!GameData.motorDatas[GetMotorData(i).motorIndex].isLock)
            {
                ShowByIndex(i);
                return;
            }
        }
    }

    // 赛车转回正面
    public void ShowMotorFront()
    {
        Motors[showIndex].transform.localRotation = Quaternion.identity;
    }

    public void ShowUpdateGlow()
    {
        if (updateGlow != null)
        {
            updateGlow.SetActive(false);
            updateGlow.SetActive(true);
        }
    }
}
