/*
 * Submits a redeem code typed into exchangeCode and shows the outcome. When the server reports
 * success, the reward counts in CompetitionController.instance.exchangeRewardsArray are turned
 * into a display list. Then either errorLabel is shown, when GameData.hasExchangeReward is false,
 * or each reward is stored locally and the reward dialog replaces the current one.
 */
using UnityEngine;
using System.Collections;

public class ExchangeInputOKButton : MonoBehaviour {

	public UIInput exchangeCode;
	public GameObject errorLabel;
	
	void OnEnable () {
		// Each time the dialog opens, the previous error is cleared.
		errorLabel.SetActive (false);
	}
	
	void Update () {
		// Spaces are stripped from the displayed text every frame, so the submitted code never
		// contains them.
		exchangeCode.label.text = exchangeCode.label.text.Replace (" ", string.Empty);
	}
	
	void OnClick () {
		
		if(!InterfaceForServer.isNetworkConnected()) {
			DialogRootController.instance.ShowDialog(DialogType.NoConnection);
			return;
		}
		
		// A false ondone is treated as a timeout.
		InterfaceForServer.PostExchangeCode(true, exchangeCode.label.text, (bool ondone) => {
			if(ondone) {
				errorLabel.SetActive (false);
				// The display list is rebuilt before the reward check, so it is refreshed even
				// when errorLabel is shown afterwards.
				setArrayList ();
				
				if(!GameData.hasExchangeReward) {
					errorLabel.SetActive (true);
				} else {
					//存储奖励数据
					for(int i = 0; i < CompetitionController.instance.exchangeRewardsArray.Length; i++) {
						// Every index is stored, including those with a zero count.
						CommonUtil.setLocalRewardByType(i, CompetitionController.instance.exchangeRewardsArray[i]);
					}
					
					DialogRootController.instance.CloseDialog ();
					DialogRootController.instance.ShowDialog (DialogType.ExchangeReward);
				}
			} else {
				DialogRootController.instance.ShowDialog(DialogType.Timeout);
			}
		});
	}
	
	/// <summary>
	/// Each entry is the reward index in uppercase hexadecimal followed by the text from
	/// getRewardByType; for example, index 10 gives the prefix "A". Indices whose count is zero or
	/// negative are skipped.
	/// </summary>
	private void setArrayList(){
		CompetitionController.instance.exchangeRewards = new System.Collections.ArrayList();
		for(int i = 0; i < CompetitionController.instance.exchangeRewardsArray.Length; i++) {
			if(CompetitionController.instance.exchangeRewardsArray[i] > 0) {
				CompetitionController.instance.exchangeRewards
					.Add(i.ToString("X") + CommonUtil.getRewardByType(i, CompetitionController.instance.exchangeRewardsArray[i]));
			}
		}
	}
}
