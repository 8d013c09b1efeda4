/*
 * Entry button for competitions, with a badge counting unread ones. OnClick checks the network and
 * fetches competition info, then the nickname. It then opens the nickname input or the summary
 * menu, or a NoConnection, NoneOfComp or Timeout dialog. While hasInitComp is false and this is
 * not the first entry into the game, OnEnable waits 0.3 s and quietly refetches info to recount
 * the badge. Update hides the side light and badge while the menu guide is showing.
 */
using UnityEngine;
using System.Collections;
using System;

public class CompetitionButton : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake, so the most recently awoken button is the one reached through it.
	/// </summary>
	public static CompetitionButton instance;
	
	public MenuRootController rootController;
	
	public GameObject sideLight;
	
	public GameObject Number;
	public UILabel newCompNumLabel;
	private int newCompNum;
	private int showCompNum;
	/// <summary>
	/// Once set, OnEnable no longer starts the background fetch.
	/// </summary>
	private bool hasInitComp = false;
	
	void Awake() {
		instance = this;
	}
	
	void OnEnable () {
		if(!hasInitComp && !GameData.isFirstIntoGame) {
			HereToUpdateNewCompNum();
		}
	}
	
	void OnClick () {
		if(!InterfaceForServer.isNetworkConnected()) {
			DialogRootController.instance.ShowDialog (DialogType.NoConnection);
			return;
		}
		
		InterfaceForServer.GetCompetitionInfo (true, (bool getCompInfo) => {
			
			if(getCompInfo) {
				if(CompetitionController.instance.hasComp) {
					InterfaceForServer.GetNickName(true, (bool getNickName) => {
						if(getNickName){
							// An empty nickname makes the player enter one before reaching the
							// summary.
							if(CompetitionController.instance.nickName == String.Empty){
								DialogRootController.instance.ShowDialog (DialogType.NickNameInput);
							}else{
								rootController.ShowMenu (MenuType.COMPETITIONSUMMARY);
								GameData.isLoadComp = true;
							}
						}else{
							DialogRootController.instance.ShowDialog (DialogType.Timeout);
						}
					});
				} else {
					DialogRootController.instance.ShowDialog (DialogType.NoneOfComp);
				}
			} else {
				DialogRootController.instance.ShowDialog (DialogType.Timeout);
			}
			// Set when the server answers, whatever the result.
			hasInitComp = true;
		});
	}
	
	void Update () {
		//活动小图标.
		if(!sideLight.activeInHierarchy && !GameData.isShowMenuGuide) {
			sideLight.SetActive (true);
		} else if (sideLight.activeInHierarchy && GameData.isShowMenuGuide) {
			sideLight.SetActive (false);
		}
		
		// This runs every frame, so the badge follows showCompNum and the menu guide state rather
		// than TimeToUpdateNewCompNum's own SetActive.
		if(!GameData.isShowMenuGuide && showCompNum > 0) {
			Number.SetActive (true);
		} else {
			Number.SetActive (false);
		}
	}
	
	public void HereToUpdateNewCompNum(){
		StartCoroutine(updateNewCompNum());
	}
	
	IEnumerator updateNewCompNum(){
		yield return new WaitForSeconds(0.3f);
		if(InterfaceForServer.isNetworkConnected()){
			InterfaceForServer.GetCompetitionInfo(false,(bool getCompInfo) => {	
				if(getCompInfo){
					if(CompetitionController.instance.hasComp){
						TimeToUpdateNewCompNum();
					}
				}
			});
		}
		// Set right after the request is sent, or at once when offline, without waiting for the
		// answer.
		hasInitComp = true;	
		yield return null;
	}
	
	public void TimeToUpdateNewCompNum() {
		//更新角标显示.
		showCompNum = newCompNum = CompetitionController.instance.competitions.Length;
		
		// 存储所有的比赛进行数据存储处理.
		for(int i = 0; i < newCompNum; i++) {
			// Slot i stores the actId of the i-th competition, replacing whatever that slot held
			// before.
			PlayerPrefs.SetInt ("allComp" + i, CompetitionController.instance.competitions[i].actId);
			PlayerPrefs.Save();
		}
			
		for(int i = 0; i < newCompNum; i++) {
			// A readComp slot that was never written returns -1, so it counts as unread unless its
			// actId is also -1.
			if(PlayerPrefs.GetInt ("readComp" + i, -1) == PlayerPrefs.GetInt ("allComp" + i)) {
				showCompNum --;
			}
		}
		
		newCompNumLabel.text = showCompNum.ToString();
		if(showCompNum == 0) {
			Number.SetActive(false);
		} else {
			Number.SetActive(true);
		}
		PlayerPrefs.Save();
	}
}
