/*
 * Fills a promotional offer dialog for a motor from the static motorData, which must be set before
 * the component is enabled. It shows the motor's grade icon, name, handsel cost, original price
 * converted to yuan, and promo price. The promo camera is on only while the dialog is enabled and
 * has data. Start hides the camera, then calls OnEnable by hand to fill the fields.
 */
using UnityEngine;

public class MotorPromoDialog : MonoBehaviour {
	
	public static MotorData motorData;
	public GameObject motorPromoCamera;
	
	public UISprite gradeIcon;
	public UILabel nameLabel;
	public GameObject[] costIcons;
	public UILabel costLabel;
	
	public UILabel originLabel;
	public UILabel nowLabel;
	public UILabel payCountLabel;

	// Use this for initialization
	void Start () {
		motorPromoCamera.SetActive(false);
		this.OnEnable();
	}
	
	void OnEnable(){
		if(motorData != null) {
			motorPromoCamera.SetActive(true);
			motorData.handselCost.UpdateIcon(costIcons);
			motorData.handselCost.UpdateLabel(costLabel);
			
			this.ShowIcon(motorData.motorGrade);
			nameLabel.text = motorData.motorName;
			switch(motorData.unLockCost.type){
				case CostType.Gold:
					// Converts gold to yuan through diamonds. For example, a value of 1000 with
					// both rates at 10 gives 1000 / 10 / 10 = 10.
					originLabel.text = "原价" + motorData.unLockCost.value / CostInfo.DiamondToGold / CostInfo.YuanToDiamond + "元，";
					break;
				case CostType.Diamond:
					originLabel.text = "原价" + motorData.unLockCost.value / CostInfo.YuanToDiamond + "元，";
					break;
				case CostType.Yuan:
					// A price already in yuan shows no original-price text, so only the promo
					// price appears.
					originLabel.text = string.Empty;
					break;
			}
			nowLabel.text = "仅需" + motorData.promoCost.value + "元";
			payCountLabel.text = "您将发送一条短信，信息费" + motorData.promoCost.value + "元(不含通信费)。客服电话:4001234567";
		}
	}
	
	void OnDisable(){
		motorPromoCamera.SetActive(false);
	}
	
	/// <summary>
	/// Grades 0 to 4 map to the suffixes D, C, B, A and S. Any other grade falls back to D.
	/// </summary>
	private void ShowIcon(int grade){
		string spriteName = "Icon_Motor_Grade_";
		switch(grade){
			case 0:
				spriteName += "D";
				break;
			
			case 1:
				spriteName += "C";
				break;
			
			case 2:
				spriteName += "B";
				break;
			
			case 3:
				spriteName += "A";
				break;
			
			case 4:
				spriteName += "S";
				break;
			default:
				spriteName += "D";
				break;
		}
		gradeIcon.spriteName = spriteName;
	}
}
