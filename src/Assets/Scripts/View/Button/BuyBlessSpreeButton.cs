/*
 * Buys the bless spree through InterfaceForServer. Its callback then closes the dialog, logs
 * payCost, plays the success sound, fills BuySuccessDialog's isHansel and showInfo, and calls
 * payCost.ShowSuccess.
 */
using UnityEngine;

public class BuyBlessSpreeButton : MonoBehaviour {
	
	public CostInfo payCost;
	
	void Start () {
	
	}
	
	public void BuyBlessSpree () {
		GameAnalytics.EventAnaytics("Button_Click_BuyBlessSpree");
		
		InterfaceForServer.BuyBlessSpree ((bool ondone) => {
			CostSuccess ();
		});
	}
	
	public void CostSuccess () {
		DialogRootController.instance.CloseDialog ();
		GameAnalytics.BuyPropAnaytics("Buy_BlessSpree", payCost.type, payCost.value);
		
		SoundManager.instance.PlayBuySuccess ();
		BuySuccessDialog.instance.isHansel = true;
		BuySuccessDialog.instance.showInfo = "已激活停车赢金模式2小时，收益达到200元/时。";
		payCost.ShowSuccess ();
	}
}
