/*
 * Displays one prop in a shop dialog, with its count badge, price, description and free or buy
 * label, and runs its purchase. Update polls propData each frame and redraws the count only when
 * it differs from the cached propCount. BuyProp buys through a server call (free claim, diamonds
 * or gold), and each success callback ends in CostSuccess, which rolls a new random prop through
 * RandomProp for the Roll type or records a mission purchase otherwise.
 */
using UnityEngine;

public class PropShowController : MonoBehaviour {
	public	DialogRootController rootController;
	public PropData propData;
	public GameObject numTag;
	public UILabel numLabel;
	public UILabel costLabel;
	public GameObject[] costIcons;
	public UILabel  descriptionLabel;
	public RandomProp randomProp;
	public GameObject freeLabel;
	public GameObject buyLabel;
	
	/// <summary>
	/// -1 differs from any real count, so the first ShowNum always runs and replaces it.
	/// </summary>
	private int propCount = -1;

	// Use this for initialization
	void Start () {
		InitShow();
		
	}
	
	// Update is called once per frame
	void Update () {
		if(propCount != propData.propCount){
			ShowNum();
		}
		if(propData.isFree){
			if(!freeLabel.activeInHierarchy){
				freeLabel.SetActive(true);
			}
			if(buyLabel.activeInHierarchy){
				buyLabel.SetActive(false);	
			}
		}else{
			if(freeLabel.activeInHierarchy){
				freeLabel.SetActive(false);
			}
			if(!buyLabel.activeInHierarchy){
				buyLabel.SetActive(true);	
			}
		}

	}

	public void InitShow(){
		propData.LoadData();
		ShowNum();
		ShowPiece();
		ShowDescription();
	}

	private void ShowNum(){
		propCount = propData.propCount;
		// Roll props hide the count badge; buying one rolls a random effect instead of adding
		// stock.
		if(propData.propInfo.type == PropType.Roll){
			if(numTag.activeInHierarchy){
				numTag.SetActive(false);
			}
		}else{
			if(!numTag.activeInHierarchy){
				numTag.SetActive(true);
			}
			numLabel.text = propData.propCount + "";
		}
	}

	private void ShowPiece(){
		propData.buyCost.UpdateIcon(costIcons);
		propData.buyCost.UpdateLabel(costLabel);
	}

	private void ShowDescription(){
		string description = string.Empty;
		switch(propData.propInfo.type){
			case PropType.Roll:
				description = "随机道具，可获得强力效果";
				break;
			case PropType.StartSprint:
				description = "开局冲刺" + propData.propInfo.value + "秒";
				break;
			case PropType.Reserve:
				description = "单局氮气储量翻倍";
				break;
			case PropType.Shield:
				description = "抵御一次伤害";
				break;
			case PropType.RevivalSprint:
				description = "重置后加速" + propData.propInfo.value + "秒";
				break;
			case PropType.Performance:
				description = "单局提升赛车所有属性" + propData.propInfo.value + "%";
				break;
			case PropType.Missile:
				description = "导弹道具：瞬间击倒对手";
				break;
			default:
				description = "错误";
				break;
		}
		descriptionLabel.text = description;
		

	}

	/// <summary>
	/// Free props are claimed at count + 1 with no balance check; shortfalls open DiamondDeficiency
	/// or GoldSpree instead of buying.
	/// </summary>
	public void BuyProp(){
		GameAnalytics.EventAnaytics("Button_Click_Buy" +propData.propInfo.type.ToString());
		 
		if(propData.isFree){
			InterfaceForServer.PropFree(propData.propIndex, false, propData.propCount + 1 , delegate( bool  ondone ){
				CostSuccess();
			});
		}
		else{
			if(propData.buyCost.type == CostType.Diamond){
				if(GameData.diamondCount >= propData.buyCost.value){
					// Registered in DiamondBuyQueue before the server call and removed in its
					// callback.
					DiamondBuyQueue.instance.AddBuyMissile(propData.buyCost.value,this);
					InterfaceForServer.DiamondBuyProp(propData.propIndex,propData.propCount + 1,GameData.diamondCount - propData.buyCost.value , delegate( bool  ondone ){
					DiamondBuyQueue.instance.RemoveAll();
					CostSuccess();
					});
				}
				else{
					DialogRootController.instance.ShowDialog(DialogType.DiamondDeficiency);
				}
			}
			// Prices of other types, such as Yuan or Lottery, match neither branch, so BuyProp
			// sends nothing for them.
			if(propData.buyCost.type == CostType.Gold){
				if(GameData.goldCount >= propData.buyCost.value){
					InterfaceForServer.GoldBuyProp(propData.propIndex,propData.propCount + 1,GameData.goldCount - propData.buyCost.value , delegate( bool  ondone ){
						CostSuccess();
					});
				}else{
					DialogRootController.instance.ShowDialog(DialogType.GoldSpree);
				}
			}
		} 
	}

	/// <summary>
	/// Analytics records buyCost even when the prop was claimed free.
	/// </summary>
	public void CostSuccess(){
		GameAnalytics.BuyPropAnaytics("Prop_" + propData.propInfo.type.ToString(),propData.buyCost.type,propData.buyCost.value);

		if(propData.propInfo.type == PropType.Roll){
			randomProp.GetRandomProp();
		}else{
			MissionDataCollector.CollectBuyProp(1);
		}
	}

}
