/*
 * Shows a gold pack priced in diamonds and buys it. Start fills the labels. BuyGold registers
 * itself in DiamondBuyQueue, then either sends the new diamond and gold totals to the server or
 * opens the diamond-deficiency dialog. CostSuccess empties the queue once the server call returns.
 */
using UnityEngine;

public class BuyGoldButton : MonoBehaviour {
	
	
	
	public UILabel buyCountLabel;
	
	public CostInfo handselCost;
	public UILabel  	handselCountLabel;
	
	public CostInfo		payCost;
	public UILabel		payCountLabel;
	
	void Start () {	
		// The gold total is payCost.value converted at DiamondToGold plus the bonus. The
		// percentage below uses the same round-up rule as the diamond button.
		buyCountLabel.text = "x" + (payCost.value * CostInfo.DiamondToGold + handselCost.value);
		
		if(handselCost.type != CostType.None) {
			handselCountLabel.text = "已送[FFF000]" +
			Mathf.CeilToInt (100f * handselCost.value / (payCost.value * CostInfo.DiamondToGold)) + "%[-]";
		} else {
			handselCountLabel.text = "全价";
		}
		
		payCountLabel.text = payCost.value + "";
	}

	public void BuyGold () {
		GameAnalytics.EventAnaytics("Button_Click_BuyGold");

		// Only diamond prices are handled; any other cost type does nothing beyond the analytics
		// event.
		if(payCost.type == CostType.Diamond) {
			// The purchase is queued before the balance check, so the entry stays when diamonds
			// run short, and BuyDiamondButton.CostSuccess can later run it through ExecuteNext.
			DiamondBuyQueue.instance.AddBuyGold(payCost.value,this);

			if(GameData.diamondCount >= payCost.value) {
				// Both values are absolute totals: with 50 diamonds and a price of 20, the new
				// diamond count sent is 30.
				InterfaceForServer.DiamondBuyGold (GameData.diamondCount - payCost.value, 
				                                   GameData.goldCount + payCost.value * CostInfo.DiamondToGold + handselCost.value,
				                                   (bool ondone) => {
					CostSuccess ();
				});
			} else {
				DialogRootController.instance.ShowDialog (DialogType.DiamondDeficiency);
			}
		}
	}
	
	public void CostSuccess () {
		// Drops every pending queued purchase, including this one.
		DiamondBuyQueue.instance.RemoveAll ();
		GameAnalytics.BuyPropAnaytics("Buy_Gold", payCost.type, payCost.value);
		SoundManager.instance.PlayBuySuccess ();
	}
}
