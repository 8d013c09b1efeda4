/*
 * Shows one guide hint at a time, picked from hints by the GuideType value, and reports each
 * hint's start and end to GameAnalytics. CloseGuide also sets Time.timeScale back to 1. For
 * END_SELECT_WEAPON or FINISH, it ends the menu guide or the tutorial level. Init must run before
 * instance is read.
 */
using UnityEngine;

/// <summary>
/// 新手引导的执行：显示和关闭各个引导步骤的提示，提示显示时比赛暂停；教程关卡与菜单引导的结束
/// </summary>
public class GuideExeMessage : MonoBehaviour
{
	public static GuideExeMessage instance;

	// 各引导步骤的提示，按 GuideType 排列（没有提示的步骤为空）
	public GameObject[] hints;

	private GuideType currentType;

	private bool isShowing;

	public void Init()
	{
		instance = this;
	}

	public void ShowGuide(GuideType type)
	{
		currentType = type;
		isShowing = true;
		if (hints[(int)type] != null)
		{
			hints[(int)type].SetActive(true);
		}
		GameAnalytics.GuideLevelAnalytics(type, false);
	}

	public void CloseGuide()
	{
		// With no guide shown, closing does nothing, so repeated closes report only once.
		if (!isShowing)
		{
			return;
		}
		isShowing = false;
		Time.timeScale = 1f;
		if (hints[(int)currentType] != null)
		{
			hints[(int)currentType].SetActive(false);
		}
		GameAnalytics.GuideLevelAnalytics(currentType, true);
		if (currentType == GuideType.END_SELECT_WEAPON)
		{
			FinishMenuGuide();
		}
		else if (currentType == GuideType.FINISH)
		{
			FinishGuideLevel();
		}
	}

	// 菜单引导完成：保存不再需要引导
	void FinishMenuGuide()
	{
		GameData.isShowMenuGuide = false;
		GameData.isNeedMenuGuide = UserAllInfo.allInfo.SettingDatas.isNeedMenuGuide = false;
		CommonUtil.SetDataBool("isNeedMenuGuide", false);
	}

	// 教程关卡完成：首次进入游戏结束，回到菜单继续菜单引导
	void FinishGuideLevel()
	{
		GameData.isInGuideScene = false;
		InterfaceForServer.FirstIntoGameChange(false);
		PlayExeMessage.instance.BackMain();
	}
}
