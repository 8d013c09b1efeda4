/*
 * Decides which props are active for the coming race and exposes them as public flags with
 * matching values. InitSeletedProps resets everything, stops early in the guide scene, applies the
 * pending random prop, then consumes one owned unit of each prop type from GameData.propDatas and
 * sets that type's flag. AddPropsCount grants props through the server and logs a bonus event.
 * Init sets the static instance.
 */
using UnityEngine;

public class PropSelectedInfo : MonoBehaviour {
	public PropData[] propDatas;
	public WeaponSelectController weaponController;

	/// <summary>
	/// Each is* flag pairs with the float after it, which holds the prop's value and is reset to 0
	/// whenever the flags are reset.
	/// </summary>
	public bool isStartSprint;
	public float startSprintTime;
	public bool isReserve;
	public bool isShield;
	public bool isRevivalSprint;
	public float revivalSprintTime;
	public bool isPerformance;
	public float performanceValue;
	
	public bool isCoin;
	public float coinValue;
	public bool isNitrogen;
	public float nitrogenValue;

	public bool isAutoNitrogen;

	public static PropSelectedInfo instance;
	
	// Use this for initialization
	void Start () {
		
	}

	public void Init(){
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Every propDatas entry of the matching type sends its own new count (current GameData count
	/// plus count), so the action runs once per match and never when no entry matches. isTask only
	/// picks the analytics source, Task or Spree.
	/// </summary>
	public void AddPropsCount(PropType type,int count,bool isTask,System.Action<bool> action = null){
		for(int i = 0;i < propDatas.Length;i++){
			if(propDatas[i].propInfo.type == type ){
				if(isTask)
					GameAnalytics.PropBonusAnaytics("Prop_" + type.ToString(),count,propDatas[i].buyCost.type,propDatas[i].buyCost.value,Umeng.GA.BonusSource.Task);
				else
					GameAnalytics.PropBonusAnaytics("Prop_" + type.ToString(),count,propDatas[i].buyCost.type,propDatas[i].buyCost.value,Umeng.GA.BonusSource.Spree);
				InterfaceForServer.PropCountChange(propDatas[i].propIndex,GameData.propDatas[propDatas[i].propIndex].propCount + count,delegate(bool  ondone) {
					if(action != null)action(true);
					
				});
			}
		}
	}


	public void InitSeletedProps(){
		isStartSprint = false;
		startSprintTime = 0f;
		isReserve = false;
		isShield = false;
		isRevivalSprint = false;
		revivalSprintTime = 0f;
		isPerformance = false;
		performanceValue = 0f;
		
		isCoin = false;
		coinValue = 0f;
		isNitrogen = false;
		nitrogenValue = 0f;
		isAutoNitrogen = false;


		// In the guide scene all flags stay off and no props are consumed.
		if(GameData.isInGuideScene)
		{
			return;
		}
		 // The random prop is applied first, so its flag blocks the owned prop of the same type: a
		 // random StartSprint already sets isStartSprint, and an owned StartSprint is then not
		 // consumed.
		 InitRandonProp();
		for(int i = 0;i < propDatas.Length;i++){
			// Props with a count below 1 are skipped; the !flag guards let each type be used at
			// most once per race even if several entries share a type.
			if(GameData.propDatas[propDatas[i].propIndex].propCount < 1)continue;
			switch(propDatas[i].propInfo.type){
			
				case PropType.StartSprint:
					if(!isStartSprint){
						isStartSprint = true;
						startSprintTime = propDatas[i].propInfo.value;
						// The decrement changes only the local GameData count; no server call is
						// made here.
						GameData.propDatas[propDatas[i].propIndex].propCount -= 1;
						GameAnalytics.UsePropAnaytics("Prop_StartSprint",propDatas[i].buyCost.type,propDatas[i].buyCost.value);
					}
					break;
				case PropType.Reserve:
					if(!isReserve){
						isReserve = true;
						GameData.propDatas[propDatas[i].propIndex].propCount -= 1;
						GameAnalytics.UsePropAnaytics("Prop_Reserve",propDatas[i].buyCost.type,propDatas[i].buyCost.value);
					}
					break;
				case PropType.Shield:
					if(!isShield){
						isShield = true;
						GameData.propDatas[propDatas[i].propIndex].propCount -= 1;
						GameAnalytics.UsePropAnaytics("Prop_Shield",propDatas[i].buyCost.type,propDatas[i].buyCost.value);
					}
					break;
				case PropType.RevivalSprint:
					if(!isRevivalSprint){
						isRevivalSprint = true;
						revivalSprintTime = propDatas[i].propInfo.value;
						GameData.propDatas[propDatas[i].propIndex].propCount -= 1;
						GameAnalytics.UsePropAnaytics("Prop_RevivalSprint",propDatas[i].buyCost.type,propDatas[i].buyCost.value);
					}
					break;
				case PropType.Performance:
					if(!isPerformance){
						isPerformance = true;
						performanceValue = propDatas[i].propInfo.value;
						GameData.propDatas[propDatas[i].propIndex].propCount -= 1;
						GameAnalytics.UsePropAnaytics("Prop_Performance",propDatas[i].buyCost.type,propDatas[i].buyCost.value);
					}
					break;
			}
		}
	}
	
	/// <summary>
	/// Applies GameData.randomProp once, then sets the index to -1 both in GameData and in saved
	/// "RandomPropIndex", which RandomProp reads back on enable. Analytics always records a Gold
	/// cost of 350.
	/// </summary>
	private void InitRandonProp(){
		if(GameData.randomProp == null)return;
		switch(GameData.randomProp.type){
 			case PropType.Coin:
				isCoin = true;
				coinValue = GameData.randomProp.value;
				GameAnalytics.UsePropAnaytics("Prop_Random_Coin",CostType.Gold,350);
				break;
			case PropType.StartSprint:
				isStartSprint = true;
				startSprintTime = GameData.randomProp.value;
				GameAnalytics.UsePropAnaytics("Prop_Random_StartSprint",CostType.Gold,350);
				break;
			case PropType.Nitrogen:
				isNitrogen = true;
				nitrogenValue = GameData.randomProp.value;
				GameAnalytics.UsePropAnaytics("Prop_Random_Nitrogen",CostType.Gold,350);
				break;
			case PropType.Performance:
				isPerformance = true;
				performanceValue = GameData.randomProp.value;
				GameAnalytics.UsePropAnaytics("Prop_Random_Performance",CostType.Gold,350);
				break;
			case PropType.RevivalSprint:
				isRevivalSprint = true;
				revivalSprintTime = GameData.randomProp.value;
				GameAnalytics.UsePropAnaytics("Prop_Random_Revival",CostType.Gold,350);
				break;
			case PropType.Weapon:
				// The prop value is cast to an index, e.g. 2.0 selects weapons[2].
				GameData.selectedWeapon = weaponController.weapons[(int)GameData.randomProp.value];
				GameAnalytics.UsePropAnaytics("Prop_Random_Weapon",CostType.Gold,350);
				break;
		}
		GameData.randomPropIndex = -1;
		CommonUtil.SetDataInt("RandomPropIndex",-1);
	}
}
