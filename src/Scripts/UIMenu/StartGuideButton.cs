/*
 * On a tap, closes the dialog, marks the guide scene and stores the shown motor, the selected
 * weapon and guideLevel in GameData. It then opens START_LOAD, after those fields are set.
 */
using UnityEngine;

/// <summary>
/// 新手提示的按钮：开始教程关卡，所选赛车与武器如开始按钮所取
/// </summary>
public class StartGuideButton : MonoBehaviour {

	public MenuRootController rootController;
	public MotorShowController motorController;
	public WeaponSelectController weaponController;
	public LevelData guideLevel;

	private void OnClick(){
		DialogRootController.instance.CloseDialog();
		GameData.isInGuideScene = true;
		GameData.selectedMotor = motorController.SelectedMotor();
		GameData.selectedWeapon = weaponController.SelectedWeapon();
		GameData.selectedLevel = guideLevel;
		rootController.ShowMenu(MenuType.START_LOAD);
	}
}
