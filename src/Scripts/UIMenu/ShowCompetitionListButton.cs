/*
 * On click, checks network connectivity, then asks the server for every player's ranking in the
 * currently selected competition. It opens the competition list only if the request reports
 * success. Otherwise it shows a no-connection dialog or a timeout dialog.
 */
using UnityEngine;

public class ShowCompetitionListButton : MonoBehaviour {

	public MenuRootController rootController;
	
	private void OnClick(){
		
		if(!InterfaceForServer.isNetworkConnected()){
			DialogRootController.instance.ShowDialog(DialogType.NoConnection);
		}else{
			// The competition comes from GameData.nowCompetitionArrayPostion, which must be a
			// valid index into the competitions array.
			InterfaceForServer.GetAllPlayersRanking(true, CompetitionController.instance.competitions[GameData.nowCompetitionArrayPostion].actId, (bool ondone) => {

				if(ondone){
					rootController.ShowMenu(MenuType.COMPETITIONLIST);
				}else{
					DialogRootController.instance.ShowDialog(DialogType.Timeout);
				}
			});
		}
	}
}
