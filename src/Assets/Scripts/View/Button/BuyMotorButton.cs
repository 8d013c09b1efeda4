/*
 * Drives the buy or unlock button for the motor that showController currently shows. Update
 * enables the button and side light only for a locked motor whose unlock cost is not Lottery. It
 * then shows either the promo price with the handsel tag or the unlock price, plus tip texts for
 * some indices. BuyMotor and BuyPromoMotor record the cost being paid in currentCost and
 * GameData.isMotorPromo. CostSuccess reports the purchase to the server according to that cost
 * type, opens the garage and the success dialog, and starts the lock animation with input blocked.
 * EndAnimation marks the motor as unlocked and restores clicks.
 */
using UnityEngine;

public class BuyMotorButton : MonoBehaviour {
	
	public MenuRootController menuController;
	public DialogRootController dialogController;
	public MotorShowController showController;
	public StoreBoardController storeController;
	
	public UIButton uiButton;
	
	public UILabel costLabel;
	public GameObject[] costIcons;
	public GameObject handselTag;
	public UILabel handselLabel;
	public GameObject[] handselIcons;
	public MotorLockTag motorLockTag;
	public GameObject sideLight;
	
	public GameObject tips;
	public UILabel tipsLabel;
	public UILabel tipsDownLabel;
	
	/// <summary>
	/// The MotorData component of showController.Motors[showIndex], cached by UpdateCurrentMotor.
	/// </summary>
	private MotorData motorData;
	/// <summary>
	/// Set by BuyMotor or BuyPromoMotor to the cost being paid; CostSuccess switches on its type.
	/// </summary>
	private CostInfo currentCost;
	
	/// <summary>
	/// The value -1 makes the first UpdateCurrentMotor load motorData. The None and -1 sentinels
	/// below force the first redraw of the cost and handsel displays.
	/// </summary>
	private int showIndex = -1;
	private CostType costType = CostType.None;
	private int costValue = -1;
	
	private CostType handselType = CostType.None;
	private int handselValue = -1;
	
	void Start () {
		Update ();	
	}
	
	void OnEnable () {
		Update ();
	}
	
	void Update () {
		UpdateCurrentMotor ();
		
		// A hired motor has nothing to buy, so the button and light go off and the rest of Update
		// is skipped.
		if(motorData.isHired) {
			if(uiButton.isEnabled) {
				uiButton.isEnabled = false;
			}
			if(sideLight.activeInHierarchy) {
				sideLight.SetActive (false);
			}
			return;
		} else {
			if(motorData.isLock) {
				// A locked motor whose unlock cost is Lottery cannot be bought here. Any other
				// unlock cost enables the button and side light.
				if(motorData.unLockCost.type == CostType.Lottery) {
					if(uiButton.isEnabled) {
						uiButton.isEnabled = false;
					}
					if(sideLight.activeInHierarchy) {
						sideLight.SetActive (false);
					}
				} else {
					if(!uiButton.isEnabled) {
						uiButton.isEnabled = true;
					}
					if(!sideLight.activeInHierarchy) {
						sideLight.SetActive (true);
					}
				}
			} else {
				// An unlocked motor that is not hired is already owned, so the button is disabled
				// and the price display is left as it is.
				if(uiButton.isEnabled) {
					uiButton.isEnabled = false;
				}
				if(sideLight.activeInHierarchy) {
					sideLight.SetActive (false);
				}
				return;
			}
		}
		
		// Handsel motors show promoCost as the price and handselCost on the tag; other motors show
		// unLockCost and hide the tag. Both branches share the costType and costValue cache, so a
		// redraw happens only if the type or value really differs.
		if(motorData.isHandsel) {
			if(costType != motorData.promoCost.type) {
				costType = motorData.promoCost.type;
				motorData.promoCost.UpdateIcon (costIcons);
			}
			if(costValue != motorData.promoCost.value) {
				costValue = motorData.promoCost.value;
				motorData.promoCost.UpdateLabel (costLabel);
			}
			
			if(!handselTag.activeInHierarchy) {
				handselTag.SetActive (true);
			}
			
			if(handselType != motorData.handselCost.type) {
				handselType = motorData.handselCost.type;
				motorData.handselCost.UpdateIcon (handselIcons);
			}
			
			if(handselValue != motorData.handselCost.value) {
				handselValue = motorData.handselCost.value;
				motorData.handselCost.UpdateLabel (handselLabel);
			}
		} else {
			if(costType != motorData.unLockCost.type) {
				costType = motorData.unLockCost.type;
				motorData.unLockCost.UpdateIcon (costIcons);
			}
			if(costValue != motorData.unLockCost.value) {
				costValue = motorData.unLockCost.value;
				motorData.unLockCost.UpdateLabel (costLabel);
			}
			
			if(handselTag.activeInHierarchy) {
				handselTag.SetActive (false);
			}
		}
		
		// Tip texts depend on showIndex: 3 and 4 get the diamond recharge lines, and 5 to 10
		// except 8 get the promo lines. Any other index keeps the labels' previous text.
		if(motorData.isShowTip) {
			if(!tips.activeInHierarchy) {
				tips.SetActive (true);
			}
			
			if(showIndex == 3) {
				tipsLabel.text = "充4元钻石";
				tipsDownLabel.text = "免费赠车";
				
			} else if (showIndex == 4) {
				tipsLabel.text = "充6元钻石";
				tipsDownLabel.text = "免费赠车";
				
			} else if (showIndex >= 5 && showIndex <= 10 && showIndex != 8) {
				tipsLabel.text = "车辆促销";
				tipsDownLabel.text = "赠送钻石";
				
			}
			
		} else {
			if(tips.activeInHierarchy) {
				tips.SetActive (false);
			}	
		}
	}
	
	public void ShowStore () {

		// Uses the same index ranges as the tips: 3 to 4 open the diamond page, 5 to 10 except 8
		// open the motor page, and other indices do nothing.
		if(showIndex <= 4 && showIndex >= 3) {
			storeController.ShowDiamond ();
		} else if (showIndex >= 5 && showIndex <= 10 && showIndex != 8) {
			storeController.ShowMotor ();
		}
	}
	
	void UpdateCurrentMotor() {
		if(showIndex != showController.showIndex) {
			showIndex = showController.showIndex;
			motorData = showController.Motors[showIndex].GetComponent<MotorData> ();
		}
	}
	
	/**
	 * 购买没有促销的车辆.
	 */
	public void BuyMotor() {
		// Refreshing first makes the purchase act on the motor shown now, even if Update has not
		// run since the index changed.
		UpdateCurrentMotor ();
		GameAnalytics.EventAnaytics("Button_Click_BuyMotor_" + motorData.motorType.ToString ());
		
		// False marks a normal purchase and BuyPromoMotor sets it to true; CostSuccess puts it
		// back to false afterwards.
		GameData.isMotorPromo = false;
		
		currentCost = motorData.unLockCost;
		
		motorData.unLockCost.Cost (gameObject, (bool result) => {
			CostSuccess();
		});
	}
	
	public void BuyPromoMotor() {
		UpdateCurrentMotor ();
		GameAnalytics.EventAnaytics("Button_Click_BuyMotor_" + motorData.motorType.ToString ());
		
		GameData.isMotorPromo = true;
		
		currentCost = motorData.promoCost;
		
		motorData.promoCost.Cost (gameObject, (bool result) => {
			CostSuccess();
		});
	}
	
	public void CostSuccess() {
		DialogRootController.instance.CloseDialog ();
		GameAnalytics.BuyPropAnaytics("Motor_" + motorData.motorType.ToString (), motorData.unLockCost.type, motorData.unLockCost.value);
		
		// Diamond clears DiamondBuyQueue and sends diamondCount minus unLockCost.value, so 100
		// diamonds with a cost of 30 sends 70. Gold sends goldCount minus that value. Yuan sends
		// diamondCount plus handselCost.value. Any other type sends nothing.
		switch (currentCost.type) {
			case CostType.Diamond :
				
				DiamondBuyQueue.instance.RemoveAll ();
				
				InterfaceForServer.DiamondUnlockMotor (GameData.diamondCount - motorData.unLockCost.value, motorData.motorIndex,
				                                       (bool ondone1) => { 
				});
				break;
			case CostType.Gold :
				
				InterfaceForServer.GoldUnlockMotor (GameData.goldCount - motorData.unLockCost.value, motorData.motorIndex, false,
				                                    (bool ondone1) => { 
				});
				break;
			case CostType.Yuan:
				print ("HCost : " + motorData.handselCost.value);
				InterfaceForServer.DiamondUnlockMotor (GameData.diamondCount + motorData.handselCost.value, motorData.motorIndex, (bool ondone) => {
				});
				break;
		}
		
		// Outside the garage, the code sets isTryToBuyMotor and opens the garage before the
		// BuySuccess dialog is shown.
		if(MenuRootController.instance.currentType () != MenuType.GARAGE) {
			GameData.isTryToBuyMotor = true;
			MenuRootController.instance.ShowMenu (MenuType.GARAGE);
		}
		GameData.isMotorPromo = false;
		DialogRootController.instance.ShowDialog (DialogType.BuySuccess);
		
		SoundManager.instance.PlayBuySuccess ();	
		
		StartAnimation ();
	}
	
	public void StartAnimation () {
		// isPlayAnimation and the unclickable layer block input until EndAnimation reverses both.
		GameData.isPlayAnimation = true;
		menuController.SetUnClickLayer ();
		
		motorLockTag.ShowUnLockAnimation ();
	}
	
	public void EndAnimation () {
		
		// Updates both the shared GameData.motorDatas entry and this component so they agree, and
		// resets hiredTimes to 0.
		GameData.motorDatas[motorData.motorIndex].isLock 		= motorData.isLock 		= false;
		GameData.motorDatas[motorData.motorIndex].isHired 		= motorData.isHired 	= false;
		GameData.motorDatas[motorData.motorIndex].hiredTimes 	= motorData.hiredTimes	= 0;
		 
		GameData.isPlayAnimation = false;
		menuController.SetClickLayer ();
		// Returns to MOTOR_VIEW with the motor facing front.
		menuController.ShowMenu (MenuType.MOTOR_VIEW);
		showController.ShowMotorFront ();
	}
	
}
