/*
 * Keeps an upgrade-all button in step with the motor that showController currently shows, and
 * spends that motor's allUpdateCost when clicked. Each frame, UpdateCurrentMotor reloads motorData
 * only when the shown index changes. The button is disabled once every unit is upgraded, and also
 * whenever the menu is not MOTOR_UPDATE. The cost icon and label are redrawn only when the cached
 * type or value differs. CostSuccess then upgrades the units, shows the glow, plays the sound and
 * shows the success feedback.
 */
using UnityEngine;

public class AllUpdateMotorButton : MonoBehaviour {

	public MenuRootController rootController;
	public DialogRootController dialogController;
	public MotorShowController showController;
	public UIButton uiButton;
	
	public UILabel costLabel;
	public GameObject[] costIcons;
	
	private MotorData motorData;
	
	/// <summary>
	/// The sentinels -1 and None make the first Update load motorData and redraw the icon and
	/// label.
	/// </summary>
	private int showIndex = -1;
	private CostType costType = CostType.None;
	private int costValue = -1;
	
	void Start () {
		// Start runs Update at once so that motorData is set before any OnClick can use it.
		Update ();	
	}
	
	void OnEnable () {
		Update ();
	}
	
	void Update () {
		UpdateCurrentMotor ();
		
		if(motorData.isAllUpdate ()) {
			if(uiButton.isEnabled) {
				uiButton.isEnabled = false;
			}
			return;
		}
		
		//显示是否可以点击.
		if(rootController.currentType () == MenuType.MOTOR_UPDATE && !uiButton.isEnabled) {
			uiButton.isEnabled = true;
		} else if(rootController.currentType () != MenuType.MOTOR_UPDATE && uiButton.isEnabled){
			uiButton.isEnabled = false;
		}
		
		if(costType != motorData.allUpdateCost.type) {
			costType = motorData.allUpdateCost.type;
			motorData.allUpdateCost.UpdateIcon (costIcons);
		}
		if(costValue != motorData.allUpdateCost.value) {
			costValue = motorData.allUpdateCost.value;
			motorData.allUpdateCost.UpdateLabel (costLabel);
		}
	}
	
	void UpdateCurrentMotor() {
		if(showIndex != showController.showIndex) {
			showIndex = showController.showIndex;
			motorData = showController.Motors[showIndex].GetComponent<MotorData> ();
		}
	}
	
	void OnClick() {
		GameAnalytics.EventAnaytics("Button_Click_AllUpdateMotor");
		motorData.allUpdateCost.Cost (gameObject, null);
	}
	
	public void CostSuccess() {
		GameAnalytics.BuyPropAnaytics(motorData.motorType.ToString () + "_AllUpdate", motorData.allUpdateCost.type, motorData.allUpdateCost.value);
		motorData.updateAllUnits ();
		showController.ShowUpdateGlow ();
		SoundManager.instance.PlayUpGrade ();
		motorData.allUpdateCost.ShowSuccess ();
	}
}
