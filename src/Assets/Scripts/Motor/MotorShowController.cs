/*
 * Lays out the garage's motors in a row and tracks which one is shown. ShowByIndex places every
 * motor along x relative to the shown one and saves that position to GameData, the user save and
 * local storage. The other Show methods only choose a position and pass it to ShowByIndex.
 * Positions index Motors in display order, while real indices are MotorData.motorIndex values.
 */
using UnityEngine;

/// <summary>
/// 车库中的赛车展示：赛车按展示顺序排成一列，当前赛车在中间
/// </summary>
public class MotorShowController : MonoBehaviour
{
	// 展示顺序的赛车，每台带 MotorData
	public GameObject[] Motors;

	// 升级时的光效
	public GameObject updateGlow;

	public int showIndex;

	// 转盘上相邻赛车的间距
	public float spacing = 10f;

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
			// Offsets are relative to the shown motor: with five motors, showIndex 2 and spacing
			// 10, x runs -20, -10, 0, 10, 20.
			Motors[i].transform.localPosition = new Vector3((i - showIndex) * spacing, 0, 0);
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
		// Adding Length before the modulo keeps the result non-negative: from 0 with five motors
		// it gives 4.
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
			// Searching from the end shows the last unlocked motor in display order. If none is
			// unlocked, nothing changes.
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
