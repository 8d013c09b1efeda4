/*
 * Upgrade button for the shown motor, enabled only in the garage or competition motor selection
 * menus for a motor that is unlocked, not hired and not fully upgraded. A click opens the upgrade
 * menu. If the menu guide is running, it swaps the guide to the upgrade step.
 */
using UnityEngine;

public class UpdateMotorButton : MonoBehaviour {
	
	public MenuRootController rootController;
	public MotorShowController showController;
	public UIButton uiButton;	
	private MotorData motorData;
	private int showIndex = -1;	
	void Start () {
		Update();
	}
	void OnEnable(){
		Update();
	}
	void Update () {
		UpdateCurrentMotor();
		// Any of these three conditions disables the button and returns before the menu checks,
		// which could otherwise re-enable it.
		if(motorData.isLock||motorData.isHired||motorData.isAllUpdate()){
			if(uiButton.isEnabled){
				uiButton.isEnabled= false;
			}
			return;
		}
		// The two menu checks are complements, so exactly one applies each frame.
		if(rootController.currentType() == MenuType.GARAGE||rootController.currentType()==MenuType.COMPETITIONSELECTMOTOR){
			if(!uiButton.isEnabled){
				uiButton.isEnabled= true;
			}
		}
		if(rootController.currentType() != MenuType.GARAGE &&  rootController.currentType() != MenuType.COMPETITIONSELECTMOTOR){
			if(uiButton.isEnabled){
				uiButton.isEnabled= false;
			}
		}
	}
	private void UpdateCurrentMotor(){
		if(showIndex != showController.showIndex){
			showIndex = showController.showIndex;
			motorData= showController.Motors[showIndex].GetComponent<MotorData>();
		}
	}
	private void OnClick(){
		rootController.ShowMenu(MenuType.MOTOR_UPDATE);
		if(GameData.isShowMenuGuide){
			GuideExeMessage.instance.CloseGuide();
			GuideExeMessage.instance.ShowGuide(GuideType.UPDATE_MOTOR);
		}
	}
}
