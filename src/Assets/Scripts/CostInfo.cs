/*
 * Describes a price as a currency type plus amount and carries out spending or granting it. Cost
 * stores the receiver and callback, then for gold or diamonds checks the local balance and either
 * reports success through CostSuccess or opens a top-up screen; Yuan prices are handed to
 * BillingManager along with this object. CostSuccess invokes the stored callback if there is one,
 * otherwise broadcasts "CostSuccess" to the receiver, so Cost or setReceiver must run first.
 */
using UnityEngine;
[System.Serializable]
public class CostInfo {
	/// <summary>
	/// Shared conversion rates; DiamondBuyQueue uses DiamondToGold to show gold amounts, e.g. 5
	/// diamonds × 40 = 200 gold.
	/// </summary>
	public static int YuanToDiamond = 10;
	public static int DiamondToGold = 40;
	
	public CostType type;
	public int value;

	
	public string payCode;

	private GameObject receiver;
	private System.Action<bool> _onDone;
	
	
	/// <summary>
	/// Only the icon whose index equals the enum value of type is shown, so costIcons must be
	/// ordered like CostType.
	/// </summary>
	public void UpdateIcon(GameObject[] costIcons){
		for(int i = 0;i < costIcons.Length;i++){
			if(i == (int)type){
				costIcons[i].SetActive(true);
			}else{
				costIcons[i].SetActive(false);
			}
		}
	}

	public void UpdateLabel(UILabel costLabel){
		// Yuan prices get ".00" appended, e.g. value 6 shows "6.00"; other types show the bare
		// integer.
		costLabel.text = value +  (type == CostType.Yuan ? ".00" : string.Empty);
	}

	/// <summary>
	/// Grants value by sending the new total (current balance plus value) to the server; Yuan and
	/// Lottery grant nothing here.
	/// </summary>
	public void GetHandsel(){
		switch(type){
			case CostType.Gold:
				InterfaceForServer.GoldChange(GameData.goldCount + value, delegate( bool  ondone ) {

				});
				break;
			case CostType.Diamond:
				InterfaceForServer.DiamondChange(UserAllInfo.allInfo.diamond + value, delegate( bool  ondone ) {
					
				});
				break;
			case CostType.Yuan:
				break;
			case CostType.Lottery:
				break;
		}
	}

	/// <summary>
	/// Balances are only checked here, not deducted.
	/// </summary>
	public void Cost( GameObject receiver , System.Action<bool> onDone = null){
		this.receiver = receiver;
		_onDone = onDone;
		
		switch(type){
			case CostType.Gold:
				if(GameData.goldCount >= value){
					CostSuccess();
				}else{
					StoreBoardController.instance.ShowGold();
				}
				break;
			case CostType.Diamond:
				if(GameData.diamondCount >= value){
					CostSuccess();
				}else{
					DialogRootController.instance.ShowDialog(DialogType.DiamondDeficiency);
				}
				break;
			case CostType.Yuan:
				BillingManager.instance.DoBilling(this);
				break;
			case CostType.Lottery:
				break;

				
		}
	}

	public void CostSuccess(){
	
		if(_onDone != null)
			_onDone.Invoke(true);
		else
			receiver.BroadcastMessage("CostSuccess");
	}

	public void ShowSuccess(){
		switch(type){
			case CostType.Yuan:
				DialogRootController.instance.ShowDialog(DialogType.BuySuccess);
				break;
			default:
				break;
		}
	}

	public void setReceiver(GameObject receiver){
		this.receiver = receiver;
	}
}
