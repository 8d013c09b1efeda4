/*
 * On each enable, a locked motorData gets its promo price with two decimals, an enabled button and
 * a hidden tip. Otherwise the price and icon are hidden, the button is disabled and the tip is
 * shown. A click opens the promo for motorData.motorIndex.
 */
using UnityEngine;

public class BuyMotorPromoButton : MonoBehaviour {
	
	public MotorData motorData;
	
	public UIButton uiButton;
	public UILabel priceLabel;
	public GameObject icon;
	public GameObject tip;
	
	void Start () {
	
	}
	
	void OnEnable () {
		if(motorData.isLock) {
			priceLabel.gameObject.SetActive (true);
			icon.SetActive (true);
			uiButton.isEnabled = true;
			// For example, a value of 6 is shown as "6.00".
			priceLabel.text = motorData.promoCost.value.ToString ("0.00");
			tip.SetActive (false);
		} else {
			priceLabel.gameObject.SetActive (false);
			icon.SetActive (false);
			uiButton.isEnabled = false;
			tip.SetActive (true); 
		}
	}
	
	void OnClick () {
		MotorPromo.instance.ShowPromoNow (motorData.motorIndex);
	}
}
