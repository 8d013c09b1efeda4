/*
 * Fills a reward dialog with one FinishedRewardItem for each entry of finishedRewards at
 * GameData.nowCompetitionRewardArrayPos, then re-lays out the grid. The items are destroyed on
 * disable, so reopening the dialog does not duplicate them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class GetRewardDialog : MonoBehaviour
{
	public GameObject grid;
	private GameObject gridItem;

	private void OnEnable()
	{
		for (int i = 0; i < CompetitionController.instance.finishedRewards [GameData.nowCompetitionRewardArrayPos].Count; i++) {
			gridItem = NGUITools.AddChild (grid, (GameObject)Resources.Load ("FinishedRewardItem"));
			// Each entry's string form holds the reward type as its first character, parsed as a
			// hex digit, and the count as the remaining characters. For example, "A25" gives type
			// 10 and count "25".
			int rewardType = Int32.Parse (CompetitionController.instance.finishedRewards [GameData.nowCompetitionRewardArrayPos] [i].ToString ().Substring (0, 1), NumberStyles.AllowHexSpecifier);
			string rewardCount = CompetitionController.instance.finishedRewards [GameData.nowCompetitionRewardArrayPos] [i].ToString ();
			rewardCount = rewardCount.Remove (0, 1);
			gridItem.GetComponent<FinishedRewardItem> ().rewardIcon.spriteName = CommonUtil.getRewardSpriteName (rewardType);
			gridItem.GetComponent<FinishedRewardItem> ().reward.text = rewardCount;
		}
		grid.GetComponent<UIBetterGrid> ().SortBasedOnScrollMovement ();
	}

	private void OnDisable()
	{
		foreach (Transform child in grid.transform) {
			UnityEngine.Object.Destroy (child.gameObject);
		}
	}
}
