/*
 * Builds the competition list. On enable it adds one CompetitionSummary item per running
 * competition, showing its map image, name and remaining time, then asks the server for the
 * player's competition rewards. When the reply succeeds and rewards exist, the flat playerRewards
 * list is grouped by consecutive actid into CompetitionController.instance.finishedCompetitions.
 * Per-type totals are then turned into strings in finishedRewards, and one
 * CompetitionFinishSummary item per group is appended after the running ones. The three grouping
 * steps must run in order: the first allocates the array, the second fills it and the third reads
 * it. OnDisable clears the grid.
 */
using System;
using UnityEngine;

public class CompetitionSummaryController : MonoBehaviour
{
	public GameObject Grid;
	public UISprite Photo;
	public UILabel Nickname;
	
	private int _competitionCount;
	private GameObject _gridItem;

	// Use this for initialization
	void Start()
	{
		// Start runs only once, so the nickname is not refreshed on later enables.
		Nickname.text = CompetitionController.instance.nickName;
	}

	void OnEnable()
	{
		_competitionCount = CompetitionController.instance.competitions.Length;

		for (int i = 0; i < _competitionCount; i++) {
			_gridItem = NGUITools.AddChild (Grid, (GameObject)Resources.Load ("CompetitionSummary"));
			_gridItem.GetComponent<ShowCompetitionDetailButton> ().competitionImage.spriteName = CommonUtil.GetLevelMapSpriteByMapId (CompetitionController.instance.competitions [i].actMap);
			_gridItem.GetComponent<ShowCompetitionDetailButton> ().competitionName.text = CompetitionController.instance.competitions [i].actName;

			TimeSpan tspan = CompetitionController.instance.competitions [i].EndTime - DateTime.Now;
			string leftTime = String.Empty;
			// Leading zero units are dropped: 0 days 3 hours 5 minutes gives "3 小时5 分钟", and 0
			// days 0 hours 40 minutes gives "40 分钟".
			if (tspan.Days == 0) {
				if (tspan.Hours == 0) {
					leftTime = tspan.Minutes + " 分钟";
				} else {
					leftTime = tspan.Hours + " 小时" + tspan.Minutes + " 分钟";
				}
			} else {
				leftTime = tspan.Days + " 天 " + tspan.Hours + " 小时" + tspan.Minutes + " 分钟";
			}
			_gridItem.GetComponent<ShowCompetitionDetailButton> ().compeitionLeftTime.text = leftTime;
			// The item keeps its index so it refers to the same entry in competitions.
			_gridItem.GetComponent<ShowCompetitionDetailButton> ().CompetitionArrayPos = i;
		}
		Grid.GetComponent<UIBetterGrid> ().SortBasedOnScrollMovement ();


		if (!InterfaceForServer.isNetworkConnected( )) {
			DialogRootController.instance.ShowDialog(DialogType.NoConnection);
			return;
		}

		// 比赛奖励
		InterfaceForServer.GetCompetitionReward (true, (bool ondone) => {
			if (ondone) {
				// The grouping is skipped without hasReward or with an empty playerRewards;
				// setFinishedCompetitionsDisplayInfo reads playerRewards[0], so it needs at least
				// one entry.
				if (!CompetitionController.instance.hasReward) {
					return;
				}

				if (CompetitionController.instance.playerRewards.Length <= 0) {
					return;
				}

				initFinishedCompetitions ();
				setFinishedCompetitionsDisplayInfo ();
				setAwardList ();

				for (int i = 0; i < CompetitionController.instance.finishedCompetitions.Length; i++) {
					_gridItem = NGUITools.AddChild (Grid, (GameObject)Resources.Load ("CompetitionFinishSummary"));
					_gridItem.GetComponent<GetCompetitionRewardButton> ().competitionImage.spriteName = CommonUtil.GetLevelMapSpriteByMapId (CompetitionController.instance.finishedCompetitions [i].actMap);
					_gridItem.GetComponent<GetCompetitionRewardButton> ().competitionName.text = CompetitionController.instance.finishedCompetitions [i].actName;
					// This index selects the matching entry in both finishedCompetitions and
					// finishedRewards, which share one ordering.
					_gridItem.GetComponent<GetCompetitionRewardButton> ().nowCompetitionRewardArrayPos = i;
					_gridItem.GetComponent<GetCompetitionRewardButton> ().giftIcon.SetActive (true);
				}
				Grid.GetComponent<UIBetterGrid> ().SortBasedOnScrollMovement ();
			} else {
				DialogRootController.instance.ShowDialog(DialogType.Timeout);
			}
		});
	}

	void OnDisable()
	{
		foreach (Transform child in Grid.transform) {
			UnityEngine.Object.Destroy (child.gameObject);
		}
	}

	/// <summary>
	/// Initializes the finished competitions.根据关卡个数和关卡id进行完成比赛列表初始化
	/// </summary>
	private void initFinishedCompetitions()
	{
		// Counts runs of equal consecutive actid values, e.g. actids 5, 5, 7, 5 give 3 groups. The
		// array is reassigned on each pass, so its final length is that count.
		int finishedCount = 0;
		int prevActId = -1;
		for (int i = 0; i < CompetitionController.instance.playerRewards.Length; i++) 
		{
			if (prevActId != CompetitionController.instance.playerRewards [i].actid) {
				prevActId = CompetitionController.instance.playerRewards [i].actid;
				finishedCount++;
			}

			CompetitionController.instance.finishedCompetitions = new FinishedCompetition[finishedCount];
		}
	}
	/// <summary>
	/// Walks playerRewards in order and opens a new FinishedCompetition whenever actid changes, so
	/// its groups match the count from initFinishedCompetitions. In rewardInfo, slot 0 holds the
	/// actid and other award types are summed into slot awardtype + 1. Entries of type coinPos (11)
	/// are inserted one by one from position 12, so repeated entries of that type stay separate
	/// instead of being summed.
	/// </summary>
	private void setFinishedCompetitionsDisplayInfo()
	{
		int index = 0;
		int coinPos = 11;	// 显示金币起始位置
		int insertPos = 12;		// 插入位置
		CompetitionController.instance.finishedCompetitions [index] = new FinishedCompetition ();
		if (!CompetitionController.instance.hasReward)
			return;

		CompetitionController.instance.finishedCompetitions [index].calculatedRewardInfo.rewardInfo [0] = CompetitionController.instance.finishedCompetitions [index].actId = CompetitionController.instance.playerRewards [index].actid;
		CompetitionController.instance.finishedCompetitions [index].actName = CompetitionController.instance.playerRewards [index].actname;
		CompetitionController.instance.finishedCompetitions [index].actMap = CompetitionController.instance.playerRewards [index].actmap;

		for (int i = 0; i < CompetitionController.instance.playerRewards.Length; i++) {
			if (CompetitionController.instance.finishedCompetitions [index].actId != CompetitionController.instance.playerRewards [i].actid) {
				index += 1;
				// insertPos starts again at 12 for each new group.
				insertPos = 12;
				CompetitionController.instance.finishedCompetitions [index] = new FinishedCompetition ();
				CompetitionController.instance.finishedCompetitions [index].calculatedRewardInfo.rewardInfo [0] = CompetitionController.instance.finishedCompetitions [index].actId = CompetitionController.instance.playerRewards [i].actid;
				CompetitionController.instance.finishedCompetitions [index].actName = CompetitionController.instance.playerRewards [i].actname;
				CompetitionController.instance.finishedCompetitions [index].actMap = CompetitionController.instance.playerRewards [i].actmap;
			}

			if (CompetitionController.instance.playerRewards[i].awardtype == coinPos) {
				CompetitionController.instance.finishedCompetitions [index].calculatedRewardInfo.rewardInfo.Insert (insertPos, CompetitionController.instance.playerRewards [i].awardcount);
				insertPos += 1;
			} else {
				CompetitionController.instance.finishedCompetitions [index].calculatedRewardInfo.rewardInfo [CompetitionController.instance.playerRewards [i].awardtype + 1] = CompetitionController.instance.playerRewards [i].awardcount + (int)CompetitionController.instance.finishedCompetitions [index].calculatedRewardInfo.rewardInfo [CompetitionController.instance.playerRewards [i].awardtype + 1];
			}
		}
	}

	/// <summary>
	/// Sets the award list.根据计算的完成比赛的结果进行奖励的界面显示
	/// </summary>
	private void setAwardList()
	{
		// For each group, every slot from 1 upward holding a positive value yields one string: the
		// award type (j - 1) in uppercase hex, followed by the CommonUtil.getRewardByType text.
		// For example, slot 3 holding 200 gives "2" plus the text for type 2 with count 200. Each
		// entry is cast with (int), so it must be a boxed int.
		int len = CompetitionController.instance.finishedCompetitions.Length;
		CompetitionController.instance.finishedRewards = new System.Collections.ArrayList[len];
				
		for (int i = 0; i < len; i++) {
			CompetitionController.instance.finishedRewards [i] = new System.Collections.ArrayList ();
			for (int j = 1; j < CompetitionController.instance.finishedCompetitions [i].calculatedRewardInfo.rewardInfo.Count; j++) {
				if ((int)CompetitionController.instance.finishedCompetitions [i].calculatedRewardInfo.rewardInfo [j] > 0) {
					CompetitionController.instance.finishedRewards [i].Add ((j - 1).ToString ("X") + CommonUtil.getRewardByType (j - 1, (int)CompetitionController.instance.finishedCompetitions [i].calculatedRewardInfo.rewardInfo [j]));
				}
			}
		}
	}
}
