/*
 * Unlock button for one season. Each frame it redraws the cost label and icon when the season's
 * unlock cost changes. A click registers the purchase with DiamondBuyQueue, spends the cost and
 * reports to the server. On the server callback it clears the queue and plays the unlock
 * animation, and EndAnimation then clears the season's lock.
 */
using UnityEngine;

public class UnLockSeasonButton : MonoBehaviour {
	
	public MenuRootController menuController;
	public DialogRootController dialogController;
	public SeasonData seasonData;
	public UIButton uiButton;
	public GameObject[] costIcons;
	public UILabel costLabel;
	public SeasonLockInfo seasonLockInfo;
	public CostType costType = CostType.None;
	private int costValue = -1;
	void Start () {
		Update();
	}
	void OnEnable(){
		Update();
	}
	
	void Update () {
		if(costValue!= seasonData.unlockCost.value){
			costValue = seasonData.unlockCost.value;
			seasonData.unlockCost.UpdateLabel(costLabel);
		}

		if(costType!=seasonData.unlockCost.type){
			costType = seasonData.unlockCost.type;
			seasonData.unlockCost.UpdateIcon(costIcons);
		}

	}
	
	public void OnClick(){
		UnLockSeason();
	}
	public void UnLockSeason(){
		GameAnalytics.EventAnaytics("Button_Click_UnLock_Season");
		// The purchase is queued before Cost is called and cleared from the queue in CostSuccess.
		DiamondBuyQueue.instance.AddBuySeason(seasonData.unlockCost.value,this);
		seasonData.unlockCost.Cost(this.gameObject,(bool onDone)=>{
			InterfaceForServer.UnlockSeason(seasonData.seasonIndex,GameData.diamondCount - seasonData.unlockCost.value,(bool ondone)=>{
				CostSuccess();
			});
		});
	}
	
	public void CostSuccess(){
		DiamondBuyQueue.instance.RemoveAll();
		GameAnalytics.BuyPropAnaytics("UnLock_Season_"+seasonData.seasonIndex,seasonData.unlockCost.type,seasonData.unlockCost.value);
		SoundManager.instance.PlayBuySuccess();
		seasonData.unlockCost.ShowSuccess();
		StartAnimation();
	}
	
	public void StartAnimation(){
		GameData.isPlayAnimation = true;
		menuController.SetUnClickLayer();
		seasonLockInfo.ShowUnLockAnimation();
	}
	public void EndAnimation(){
		GameData.seasonDatas[seasonData.seasonIndex].isLock = seasonData.isLock = false;
		// Unlocking a season also opens its first level, so levelDatas needs at least one entry.
		GameData.seasonDatas[seasonData.seasonIndex].levelDatas[0].isLock = false;
		GameData.isPlayAnimation = false;
		menuController.SetClickLayer();
	}
}
