/*
 * Builds a competition leaderboard page when enabled. It shows the competition name, then asks the
 * server for the player's ranking through InterfaceForServer.GetMyRanking. The callback fills in
 * the player's rank and best record and adds one CompetitionListItem row to the grid for each
 * entry of compResults. OnDisable destroys the rows, so each enable starts from an empty grid.
 */
using System;
using UnityEngine;

public class CompetitionListController : MonoBehaviour
{
	public static int count=0;
	public GameObject grid;
	public UILabel competitionName;
	public UILabel myRank;
	public UILabel bestRecord;
	public UIScrollView scrollView;

	private int playerRanking;

	private void OnEnable()
	{
		if (GameData.nowCompetitionArrayPostion == -1)
			return;

		competitionName.text = CompetitionController.instance.competitions [GameData.nowCompetitionArrayPostion].actName;

		// With no network, the no-connection dialog is shown and nothing else is loaded.
		if (!InterfaceForServer.isNetworkConnected( )) {
			DialogRootController.instance.ShowDialog(DialogType.NoConnection);
			return;
		}

		// The callback reads the refreshed data back from CompetitionController. A false result
		// shows the timeout dialog instead.
		InterfaceForServer.GetMyRanking (true, CompetitionController.instance.competitions [GameData.nowCompetitionArrayPostion].actId, GameData.nowCompetitionArrayPostion,  (bool ondone) => {
			if (ondone) {
				int nowCompetitionPos = GameData.nowCompetitionArrayPostion;
				playerRanking = CompetitionController.instance.competitions [nowCompetitionPos].playerRanking;
				// A record of zero shows a no-record text instead of a formatted time.
				bestRecord.text = (CompetitionController.instance.competitions [nowCompetitionPos].recordTime == 0) ? "无" : 
					CommonUtil.GetFormatTime (CompetitionController.instance.competitions [nowCompetitionPos].recordTime);

				if (playerRanking > 0) {
					myRank.text = "第 " + playerRanking.ToString () + " 名";
				} else {
					myRank.text = "未排名";
				}

				// Without ranking data, the player's own rank is still shown but no rows are
				// added.
				if (!CompetitionController.instance.hasPlayersRanking)
					return;

				int len = CompetitionController.instance.compResults.Length;
				for (int i = 0; i < len; i++) {
					GameObject listItem = NGUITools.AddChild (grid, (GameObject)Resources.Load ("CompetitionListItem"));
					CompetitionListItem cli = listItem.GetComponent<CompetitionListItem> ();
				
					cli.pos.text = CompetitionController.instance.compResults [i].ranking.ToString ();
					cli.name.text = CompetitionController.instance.compResults [i].nickName;
					cli.motor.text = CommonUtil.GetMotorNameByMotorId (CompetitionController.instance.compResults [i].motorId);
					cli.time.text = CommonUtil.GetFormatTime (CompetitionController.instance.compResults [i].recordTime);

					// Rankings start at 1 and row indexes at 0, so a ranking of 3 tints the row at
					// index 2.
					if (playerRanking - 1 == i) {
						cli.background.color = new Color(100f/255, 90f/255, 40f/255, 160f/255);
					}
				}

				// Layout and scroll position are reset once, after all rows exist.
				grid.GetComponent<UIBetterGrid> ().SortBasedOnScrollMovement ();
				scrollView.ResetPosition ();
			} else {
				DialogRootController.instance.ShowDialog(DialogType.Timeout);
			}
		});
	}
	
	private void OnDisable()
	{
		// Object.Destroy is deferred to the end of the frame, so the enumeration over the
		// transform still visits every child.
		foreach (Transform child in grid.transform) {
			UnityEngine.Object.Destroy (child.gameObject);
		}
	}
}
