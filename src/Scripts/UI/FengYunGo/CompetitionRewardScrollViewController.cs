/*
 * Lists the selected competition's rewards in two NGUI grids when enabled. Awards with ranking 0
 * become labels in finishGrid; every other award gets a ChildContent block in fatherGrid, headed
 * "Top N", with its reward labels in a nested grid. Each grid is re-sorted after filling, and
 * OnDisable destroys all children of both grids so the next enable starts empty.
 */
using System;
using UnityEngine;
using System.Collections;

public class CompetitionRewardScrollViewController : MonoBehaviour
{
	public GameObject finishGrid;
	public GameObject fatherGrid;

	private int finishRewardCount;		// 完成比赛的奖励
	private int topCount;		// 名次奖励
	private GameObject gridItem;
	private ArrayList[] awardList;

	private void OnEnable()
	{
		if (GameData.nowCompetitionArrayPostion == -1)
			return;

		CompetitionReward[] award = CompetitionController.instance.competitions [GameData.nowCompetitionArrayPostion].award;
		// One ArrayList per award, each holding a single reward text from
		// CommonUtil.getRewardByType; awardList[i] lines up with award[i].
		awardList = new ArrayList[award.Length];
		for (int i = 0; i < award.Length; i++) {
			awardList [i] = new ArrayList { CommonUtil.getRewardByType (award [i].awardtype, award [i].awardcount) };
		}
		for (int i = 0; i < awardList.Length; i++) {
			if (CompetitionController.instance.competitions [GameData.nowCompetitionArrayPostion].award [i].ranking == 0) {
				for (int j = 0; j < awardList [i].Count; j++) {
					gridItem = NGUITools.AddChild (finishGrid, (GameObject)Resources.Load ("CompetitionFinishGiftItem"));
					gridItem.GetComponent<UILabel> ().text = awardList [i] [j].ToString ();
				}
				finishGrid.GetComponent<UIBetterGrid> ().SortBasedOnScrollMovement ();
			} else {
				gridItem = NGUITools.AddChild (fatherGrid, (GameObject)Resources.Load ("ChildContent"));
				// The header shows the award's threshold, e.g. ranking 5 gives "Top 5".
				gridItem.GetComponent<ChildContent> ().top.text = "Top " + CompetitionController.instance.competitions [GameData.nowCompetitionArrayPostion].award [i].ranking;
				for (int j = 0; j < awardList [i].Count; j++) {
					GameObject tempObj = NGUITools.AddChild (gridItem.GetComponent<ChildContent> ().childGrid, (GameObject)Resources.Load ("TopRewardItem"));
					tempObj.GetComponent<UILabel> ().text = awardList [i] [j].ToString ();
				}
				gridItem.GetComponent<ChildContent> ().childGrid.GetComponent<UIBetterGrid> ().SortBasedOnScrollMovement ();
			}
		}
		fatherGrid.GetComponent<UIBetterGrid> ().SortBasedOnScrollMovement ();
	}

	private void OnDisable()
	{
		foreach (Transform child in finishGrid.transform) {
			UnityEngine.Object.Destroy (child.gameObject);
		}
		foreach (Transform child in fatherGrid.transform) {
			UnityEngine.Object.Destroy (child.gameObject);
		}
	}

	private int getRewardRankCount(int nowCompetitionPos)
	{
		return 0;
	}
}
