/*
 * On menu entry, copies the saved need-menu-guide flag into the show flag.
 */
using UnityEngine;

/// <summary>
/// 进入菜单时决定是否进行菜单引导
/// </summary>
public class GuideShowController : MonoBehaviour
{
	public void InitGuide()
	{
		GameData.isShowMenuGuide = GameData.isNeedMenuGuide;
	}
}
