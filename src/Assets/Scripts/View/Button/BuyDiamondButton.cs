/*
 * Displays one diamond pack and starts its purchase. Start fills the labels from payCost and
 * handselCost. Update shows or hides a tip depending on whether a motor tied to the pack's pay
 * code is locked. A click runs payCost.Cost. CostSuccess sends the new diamond total to the
 * server; its callback marks which motor the success dialog refers to and lets DiamondBuyQueue run
 * its next pending purchase.
 */
using UnityEngine;

public class BuyDiamondButton : MonoBehaviour {
	
	public UILabel buyCountLabel;

	public CostInfo 	handselCost;
	public UILabel  	handselCountLabel;

	public CostInfo	 	payCost;
	public UILabel		payCountLabel;

	public bool isHot = false;
	public GameObject hotTag;

	public GameObject tips;
	
	void Start () {	
		
		if(buyCountLabel == null) {
			// Without buyCountLabel nothing is filled in, including the hot tag.
			return;
		}
		//主题部分.
		buyCountLabel.text = "x" + (payCost.value * CostInfo.YuanToDiamond + handselCost.value);
		
		//赠送部分.
		if(handselCountLabel == null) {
			// Returning here also leaves payCountLabel and hotTag untouched.
			return;
		}
		
		if(handselCost.type != CostType.None) {
			// The bonus is shown as a percentage of the paid diamonds, rounded up. If the payment
			// converts to 30 diamonds and the bonus is 7, 700/30 = 23.3 is shown as 24%.
			handselCountLabel.text = "已送[FFF000]" +
			Mathf.CeilToInt (100f * handselCost.value / (payCost.value * CostInfo.YuanToDiamond)) + "%[-]";
		} else {
			handselCountLabel.text = "全价";
		}
		
		//付费部分.
		payCountLabel.text = payCost.value + ".00";
		
		hotTag.SetActive (isHot);
	}
	
	void Update () {
		if(tips != null) {
			// Pay code "5" is tied to motorDatas[3] and "4" to motorDatas[4]. The tip stays
			// visible while that motor is locked, and other codes never touch tips.
			if(payCost.payCode.Equals ("5")) {
				if(!GameData.motorDatas[3].isLock) {
					// The state is checked first so that SetActive is not called every frame.
					if(tips.activeInHierarchy) {
						tips.SetActive (false);
					}
				} else {
					if(!tips.activeInHierarchy) {
						tips.SetActive (true);
					}
				}
			} else if(payCost.payCode.Equals ("4")) {
				if(!GameData.motorDatas[4].isLock) {
					if(tips.activeInHierarchy) {
						tips.SetActive (false);
					}
				} else {
					if(!tips.activeInHierarchy) {
						tips.SetActive (true);
					}
				}
			}
		}
	}
	
	public void OnClick () {
		BuyDiamond ();
	}
	
	public void BuyDiamond () {
		GameAnalytics.EventAnaytics("Button_Click_BuyDiamond");
		
		payCost.Cost (gameObject, null);
	}
	
	public void CostSuccess () {
		GameAnalytics.BuyPropAnaytics("Buy_Diamond", payCost.type, payCost.value);
		// Sends the absolute new balance rather than a change: current diamonds, plus the paid
		// amount converted at YuanToDiamond, plus the bonus.
		InterfaceForServer.DiamondChange (GameData.diamondCount 
		                                  + payCost.value * CostInfo.YuanToDiamond + handselCost.value,
		                                  (bool ondone) => {
			// This callback body runs whatever value ondone has.
			SoundManager.instance.PlayBuySuccess ();
			
			if(payCost.payCode.Equals ("5")) {
				BuySuccessDialog.instance.isMotor3 = true;
				BuySuccessDialog.instance.isMotor4 = false;
			} else if(payCost.payCode.Equals ("4")) {
				BuySuccessDialog.instance.isMotor3 = false;
				BuySuccessDialog.instance.isMotor4 = true;
			}
			payCost.ShowSuccess ();
			// Resumes a purchase queued in DiamondBuyQueue, such as a gold purchase that
			// BuyGoldButton.BuyGold added before its balance check.
			DiamondBuyQueue.instance.ExecuteNext ();
		});
		

	}
}
