/*
 * Missile button during play. It shows the missile stock from prop slot 6 and a buy tip when the
 * stock is empty; both are hidden in the guide scene. A click uses a stocked missile, pays
 * costCount diamonds when none are left, or opens the big spree dialog when diamonds are short.
 * Each use starts a two-second cooldown with the button disabled.
 */
using UnityEngine;

public class UseMissileButton : MonoBehaviour {
	
	public DialogRootController dialogController;
	public UILabel missileCountLabel;
	public UISprite cdTag;
	public UIButton uiButton;
	public GameObject buyTip;
	public GameObject countInfo;
	private float cdTime;
	public int costCount = 5;
	
	private int missileCount = -1;
	void Start () {
		cdTag.fillAmount = 0;
		Update();
	}
	void OnEnable(){
		Update();
	}
	void Update () {
		if (GameData.isInGuideScene) {
			if(buyTip.activeInHierarchy){
				buyTip.SetActive(false);
			}
			if(countInfo.activeInHierarchy){
				countInfo.SetActive(false);
			}
		} else {
			if(!countInfo.activeInHierarchy){
				countInfo.SetActive(true);
			}
			
			// The label refreshes only when the stored count changes.
			if(missileCount!=GameData.propDatas[6].propCount){
				missileCount=GameData.propDatas[6].propCount;
				missileCountLabel.text = missileCount+string.Empty;
			}
			if(missileCount<=0){
				if(!buyTip.activeInHierarchy){
					buyTip.SetActive(true);
				}
			}else{
				if(buyTip.activeInHierarchy){
					buyTip.SetActive(false);
				}
			}
		}
	}
	
	public void OnClick(){
		if(GameData.isInGuideScene){
			if( GameData.useMissileEnable){
				GuideExeMessage.instance.CloseGuide();
				UseMissile();
			}
		}else{
			GameAnalytics.EventAnaytics("Button_Click_UseMissile");
			if( GameData.propDatas[6].propCount<=0){
				// With no missiles, costCount diamonds (5 by default) are deducted and saved. With
				// fewer diamonds than that, nothing is spent and the purchase dialog opens with
				// isNeedBuy6 set.
				if(GameData.diamondCount >= costCount){
					GameData.diamondCount -= costCount;
					CommonUtil.SetDataInt("DiamondCount",GameData.diamondCount);
				
					UseMissile();
				}else{
				
					dialogController.isNeedBuy6 = true;
					dialogController.ShowDialog(DialogType.BigSpree);
				}
			}else{
				// Stock and saved value both use slot 6, under the key Prop6Count.
				GameData.propDatas[6].propCount -= 1;
				CommonUtil.SetDataInt("Prop"+6+"Count",GameData.propDatas[6].propCount);
				
				UseMissile();
			}
		}

	}
	
	
	
	private void UseMissile(){
		GameAnalytics.UsePropAnaytics("Prop_Missile",CostType.Diamond,costCount);
		PlayExeMessage.instance.UseMissile();
		uiButton.isEnabled = false;
		cdTime = 2f;
		cdTag.fillAmount = 1;
		// The cooldown starts at 2 seconds, and UpdateCD is invoked every 0.01 seconds.
		this.InvokeRepeating("UpdateCD",0,0.01f);
	}
	/// <summary>
	/// Each tick removes 0.01 from cdTime and sets the fill to cdTime/2, so about 200 ticks take it
	/// from 1 to 0. Once the fill is at or below zero, the button re-enables and the repeat stops.
	/// </summary>
	public void UpdateCD(){
		cdTime -= 0.01f;
	    cdTag.fillAmount = cdTime/2f;
	
		if(cdTag.fillAmount <= 0){
			uiButton.isEnabled = true;
			this.CancelInvoke("UpdateCD");
		}
	}
	
}
