/*
 * When online, fetches the phone and address, then opens the reward exchange dialog on success or
 * the Timeout dialog on failure. When offline, it shows NoConnection instead.
 */
using UnityEngine;

public class ExchangeCompetitionRewardButton : MonoBehaviour {
	void OnClick () {
		if(!InterfaceForServer.isNetworkConnected()) {
			DialogRootController.instance.ShowDialog (DialogType.NoConnection);
			return;
		}
		
		InterfaceForServer.GetTelAndAddress (true, (bool getTelAndAddress) => {
			if(getTelAndAddress){
				DialogRootController.instance.ShowDialog(DialogType.ExchangeCompetitionReward);
			}else{
				DialogRootController.instance.ShowDialog(DialogType.Timeout);
			}
		});
	}
}
