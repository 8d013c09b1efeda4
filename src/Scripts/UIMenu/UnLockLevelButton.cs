/*
 * Unlock button for the selected season level. Each frame it refreshes cached level data and
 * enables itself only for locked levels. It also redraws the star label and the cost icon and
 * label when their values change. A click spends the unlock cost, reports the unlock to the server
 * and then plays the unlock animation. The level is marked unlocked only when EndAnimation runs.
 */
using UnityEngine;

public class UnLockLevelButton : MonoBehaviour {
	public SeasonShowController showController;		 
	public MenuRootController menuController;		 
	public UILabel countLabel;						 
	public UIButton uiButton;	
	public LevelInfo levelInfo;	
	
	private LevelData levelData;
	private int seasionIndex = -1;
	private int levelIndex = -1;
	private int needStarNum = -1;
	public GameObject[] costIcons;
	public UILabel costLabel;
	private CostType costType = CostType.None;
	private int costValue = -1;
	
	void Start () {
		Update();
	}
	void OnEnable(){
		Update();
	}
	void Update () {
		UpdateLevelData();

		// Enabled only while the level is locked, so an unlocked level offers no purchase.
		if(levelData.isLock){
			if(!uiButton.isEnabled){
				uiButton.isEnabled = true;
			}
		}else{
			if(uiButton.isEnabled){
				uiButton.isEnabled = false;
			}
		}
		
		if(needStarNum!=levelData.lockNeedStarNum){
			needStarNum = levelData.lockNeedStarNum;
			// Shows the stars still missing; for example, needing 30 with 24 collected shows 6. It
			// refreshes only when the required count changes, so a change in collected stars alone
			// leaves the label as is.
			countLabel.text = (needStarNum-GameData.allStarCount)+string.Empty;
		}

		// Placed after the lock check so loading overrides it and keeps the button off.
		if(menuController.currentType() == MenuType.START_LOAD){
			if(uiButton.isEnabled){
				uiButton.isEnabled = false;
			}
		}
		
		// Redrawn only when the type or value differs from the cached one. The initial None and -1
		// force a first draw unless the data already matches them.
		if(costType!=levelData.unLockCost.type){
			costType = levelData.unLockCost.type;
			levelData.unLockCost.UpdateIcon(costIcons);
		}
		if(costValue!= levelData.unLockCost.value){
			costValue = levelData.unLockCost.value;
			levelData.unLockCost.UpdateLabel(costLabel);
		}
	}
	
	private void UpdateLevelData(){
		if (levelIndex != showController.levelIndex || seasionIndex != showController.seasonIndex) {
			levelIndex = showController.levelIndex;
			seasionIndex = showController.seasonIndex;
			levelData = showController.SelectedLevel ();
		}
	}
	
	public void OnClick(){
		GameAnalytics.EventAnaytics("Button_Click_UnLock_Level");
		// The ondone flags are not read, so CostSuccess follows whenever the server callback is
		// invoked.
		levelData.unLockCost.Cost(this.gameObject,(bool ondone1)=>{
			// Sends the current diamonds minus the unlock value; for example, 100 diamonds and a
			// cost of 20 sends 80.
			InterfaceForServer.UnlockCheckpoint(levelData.seasonIndex,levelData.levelIndex,GameData.diamondCount - levelData.unLockCost.value,(bool ondone2)=>{
				CostSuccess();
			});
		});
	}
	public void CostSuccess(){
		GameAnalytics.BuyPropAnaytics("UnLock_Level_"+levelData.seasonIndex+"_"+levelData.levelIndex,levelData.unLockCost.type,levelData.unLockCost.value);
		SoundManager.instance.PlayBuySuccess();
		levelData.unLockCost.ShowSuccess();
		StartAnimation();
	}
	
	public void StartAnimation(){
		GameData.isPlayAnimation = true;
		MenuRootController.instance.SetUnClickLayer();
		 levelInfo.ShowUnLockAnimation();
	}
	public void EndAnimation(){
		// Writes the unlocked and new flags both to the cached levelData and to the matching
		// GameData.seasonDatas entry, indexed by the level's own season and level indices.
		levelData.isLock = GameData.seasonDatas[levelData.seasonIndex].levelDatas[levelData.levelIndex].isLock = false;
		levelData.isNew = GameData.seasonDatas[levelData.seasonIndex].levelDatas[levelData.levelIndex].isNew = true;
		GameData.isPlayAnimation = false;
		MenuRootController.instance.SetClickLayer();
	}
}
