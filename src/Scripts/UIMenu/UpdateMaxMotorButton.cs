/*
 * Enables a button that opens the motor upgrade menu only once the shown motor is fully upgraded.
 * Motor data is reloaded when the show index changes, and a click while already in that menu does
 * nothing.
 */
using UnityEngine;

public class UpdateMaxMotorButton : MonoBehaviour {
	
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
		// Fully upgraded motors enable it, except lottery-unlocked motors that are already hired,
		// which keep it disabled. A motor that is not fully upgraded always disables it.
		if(motorData.isAllUpdate()){
			if(motorData.unLockCost.type == CostType.Lottery){
				if(motorData.isHired){
					if(uiButton.isEnabled){
						uiButton.isEnabled = false;
					}
				}else{
					if(!uiButton.isEnabled){
						uiButton.isEnabled = true;
					}
				}
			}else{
				if(!uiButton.isEnabled){
					uiButton.isEnabled = true;
				}
			}
		}else{
			if(uiButton.isEnabled){
				uiButton.isEnabled = false;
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
		if(rootController.currentType() == MenuType.MOTOR_UPDATE)return;
		rootController.ShowMenu(MenuType.MOTOR_UPDATE);
	}
}
