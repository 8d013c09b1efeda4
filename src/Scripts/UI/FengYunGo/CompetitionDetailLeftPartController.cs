/*
 * Fills the left panel of a competition detail view for the competition selected by
 * GameData.nowCompetitionArrayPostion. On enable it splits that competition's awards into two
 * groups: completion awards (ranking 0) and rank awards (any other ranking). It uses the two
 * counts to size three stacked sections through NGUI anchors, then asks the server for the
 * player's ranking. On a successful reply it shows the rank and adds one reward row per award
 * under competitionReward or rankReward, brightening each row whose condition the player meets.
 * OnDisable destroys those rows and resets the row counters, so each enable rebuilds the list from
 * empty.
 */
using System;
using UnityEngine;

public class CompetitionDetailLeftPartController : MonoBehaviour
{
	public UILabel competitionName;
	public UILabel leftTime;
	public GameObject top;
	public GameObject center;
	public GameObject bottom;

	public GameObject competitionReward;
	public GameObject rankReward;
	public UILabel myRank;
	public GameObject leftPart;

	private bool isInited;
	/// <summary>
	/// Counts of awards with ranking 0 and with a nonzero ranking, set by SetTwoRewardCount and
	/// used to size the sections in OnEnable.
	/// </summary>
	private int competitionRewardCount;
	private int rankRewardCount;
	/// <summary>
	/// Next free row slot in each container; each created row advances its counter, and OnDisable
	/// sets both back to 0.
	/// </summary>
	private int competitionItemPos;
	private int rankItemPos;

	/// <summary>
	/// Splits the selected competition's awards by their ranking field, so rankings {0, 0, 10, 3}
	/// give 2 completion rewards and 2 rank rewards.
	/// </summary>
	private void SetTwoRewardCount()
	{
		int awardCount = CompetitionController.instance.competitions [GameData.nowCompetitionArrayPostion].award.Length;
		int competitionCount = 0;
		int rankCount = 0;
		for (int i = 0; i < awardCount; i++) {
			if (CompetitionController.instance.competitions [GameData.nowCompetitionArrayPostion].award [i].ranking == 0) {
				competitionCount += 1;
			} else {
				rankCount += 1;
			}
		}
		competitionRewardCount = competitionCount;
		rankRewardCount = rankCount;
	}

	/// <summary>
	/// Every frame, re-evaluates the anchors of the UIWidget components on both containers, so they
	/// follow the section sizes set in OnEnable.
	/// </summary>
	private void Update()
	{
		var competitionWidgets = competitionReward.GetComponents<UIWidget>();
		foreach (var r in competitionWidgets) {
			r.UpdateAnchors ();
		}

		var rankWidgets = rankReward.GetComponents<UIWidget>();
		foreach (var r in rankWidgets) {
			r.UpdateAnchors ();
		}
	}

	private void OnEnable()
	{
		// A value of -1 means no competition is selected, and the panel is left untouched.
		if (GameData.nowCompetitionArrayPostion == -1)
			return;

		SetTwoRewardCount ();

		competitionName.text = "   " + CompetitionController.instance.competitions [GameData.nowCompetitionArrayPostion].actName;
		leftTime.text = getLeftTime ();

		// Anchor offsets are pixels above the bottom of the anchor target. Each section is a
		// 50-pixel header plus 50 pixels per reward, with 5-pixel gaps. With 2 rank rewards and 3
		// completion rewards, bottom spans 0–160, center spans 165–380 and top spans 385–485.
		bottom.GetComponent<UIWidget>().topAnchor.Set(0, 50 * (rankRewardCount + 1) + 5 * rankRewardCount);
		bottom.GetComponent<UIWidget>().bottomAnchor.Set(0,0);

		center.GetComponent<UIWidget>().topAnchor.Set(0, 50 * (rankRewardCount + 1) + 5 * rankRewardCount + 5 + 50 * (competitionRewardCount + 1) + 5 * competitionRewardCount);
		center.GetComponent<UIWidget>().bottomAnchor.Set(0, 50 * (rankRewardCount + 1) + 5 * rankRewardCount + 5);

		top.GetComponent<UIWidget>().topAnchor.Set(0, 50 * (rankRewardCount + 1) + 5 * rankRewardCount + 5 + 50 * (competitionRewardCount + 1) + 5 * competitionRewardCount + 105);
		top.GetComponent<UIWidget>().bottomAnchor.Set(0, 50 * (rankRewardCount + 1) + 5 * rankRewardCount + 5 + 50 * (competitionRewardCount + 1) + 5 * competitionRewardCount + 5);

		// The layout is applied before this check, so the sections are sized even when offline;
		// reward rows are only added after a successful reply.
		if (!InterfaceForServer.isNetworkConnected( )) {
			DialogRootController.instance.ShowDialog(DialogType.NoConnection);
			return;
		}

		InterfaceForServer.GetMyRanking (true, CompetitionController.instance.competitions [GameData.nowCompetitionArrayPostion].actId, GameData.nowCompetitionArrayPostion, (bool ondone) => {
			// 应答前已关闭的面板不再添加奖励
			if (!gameObject.activeInHierarchy)
				return;
			// A false result from GetMyRanking is reported with the timeout dialog instead of
			// filling rows.
			if (ondone) {
				int nowCompetitionPos = GameData.nowCompetitionArrayPostion;
				// A playerRanking of 0 means the player is unranked. The same zero test below
				// stops an unranked player from meeting the rank condition.
				if (CompetitionController.instance.competitions [nowCompetitionPos].playerRanking == 0) {
					myRank.text = "未排名";
				} else {
					myRank.text = CompetitionController.instance.competitions [nowCompetitionPos].playerRanking.ToString ();
				}

				int count = CompetitionController.instance.competitions[nowCompetitionPos].award.Length;
				for (int i = 0; i < count; i++) {
					CompetitionReward award = CompetitionController.instance.competitions[nowCompetitionPos].award[i];
					if (award.ranking == 0) {
						// 比赛奖励
						GameObject rewardItem = NGUITools.AddChild (competitionReward, (GameObject)Resources.Load ("RewardItemPrefab"));
						RewardItemPrefab rip = rewardItem.GetComponent <RewardItemPrefab> ();
						rewardItem.GetComponent<UIWidget> ().SetAnchor (competitionReward, 0, 0, 0, 0);
						// Rows are 50 pixels tall on a 55-pixel pitch, so slot 0 spans 0–50 and
						// slot 1 spans 55–105; the slot is the number of rows already added to
						// this container.
						rewardItem.GetComponent<UIWidget> ().bottomAnchor.Set (0, 55 * competitionItemPos);
						rewardItem.GetComponent<UIWidget> ().topAnchor.Set (0, 55 * competitionItemPos + 50);
						competitionItemPos += 1;
						for (int j = 0; j <= 1; j++) {
							// Every completion row starts dim (alpha 50/255); the switch below
							// raises alpha to 204/255 only when the player meets the row's
							// condition.
							rewardItem.GetComponent <RewardItemPrefab> ().background [j].color = new Color (255f / 255, 175f / 255, 0f / 255, 50f / 255);
						}
						switch (award.condition) {
						case 0:		// 完成比赛
							if (CompetitionController.instance.competitions [nowCompetitionPos].playerRanking > 0) {
								for (int j = 0; j <= 1; j++) {
									rewardItem.GetComponent <RewardItemPrefab> ().background [j].color = new Color (255f / 255, 175f / 255, 0f / 255, 204f / 255);
								}
							}
							break;
						case 1:		// 第一名
							if (CompetitionController.instance.competitions [nowCompetitionPos].isFirst > 0) {
								for (int j = 0; j <= 1; j++) {
									rewardItem.GetComponent <RewardItemPrefab> ().background [j].color = new Color (255f / 255, 175f / 255, 0f / 255, 204f / 255);
								}
							}
							break;
						case 2:		// 在一定时间内完成比赛
							// timebefore is parsed and compared directly with recordTime, and
							// float.Parse throws on text that is not a number. A recordTime of 0
							// never qualifies, so a player with no record is not highlighted.
							if (CompetitionController.instance.competitions [nowCompetitionPos].recordTime <= float.Parse (award.timebefore) && CompetitionController.instance.competitions [nowCompetitionPos].recordTime != 0) {
								for (int j = 0; j <= 1; j++) {
									rewardItem.GetComponent <RewardItemPrefab> ().background [j].color = new Color (255f / 255, 175f / 255, 0f / 255, 204f / 255);
								}
							}
							break;
						default:
							break;
						}

						rip.rewardIcon.spriteName = CommonUtil.getRewardSpriteName(award.awardtype);
						rip.basicRequirement.text = getBasicRequriement(award.condition);
						rip.basicRequirementText.text = getBasicRequriementText(award.condition, award.timebefore);
						rip.rewardIcon.spriteName = CommonUtil.getRewardSpriteName(award.awardtype);
						rip.reward.text = CommonUtil.getRewardByType(award.awardtype, award.awardcount);
						rip.detailRequirement.text = getDetailRequirementForCompetitionReward(award.condition);
					} else {
						// 名次奖励
						GameObject rewardItem = NGUITools.AddChild (rankReward, (GameObject)Resources.Load ("RewardItemPrefab"));
						RewardItemPrefab rip = rewardItem.GetComponent <RewardItemPrefab> ();
						rewardItem.GetComponent<UIWidget> ().SetAnchor (rankReward, 0, 0, 0, 50);
						rewardItem.GetComponent<UIWidget> ().bottomAnchor.Set (0, 55 * rankItemPos);
						rewardItem.GetComponent<UIWidget> ().topAnchor.Set (0, 55 * rankItemPos + 50);
						rankItemPos += 1;

						// A rank reward lights up when the player's nonzero rank is at or above
						// the threshold: rank 3 meets ranking 10, but rank 12 does not.
						if (CompetitionController.instance.competitions [nowCompetitionPos].playerRanking <= award.ranking && CompetitionController.instance.competitions [nowCompetitionPos].playerRanking != 0) {
							for (int j = 0; j <= 1; j++) {
								rewardItem.GetComponent <RewardItemPrefab> ().background [j].color = new Color (85f / 255, 140f / 255, 235f / 255, 204f / 255);
							}
						} else {
							for (int j = 0; j <= 1; j++) {
								rewardItem.GetComponent <RewardItemPrefab> ().background [j].color = new Color (85f / 255, 140f / 255, 235f / 255, 50f / 255);
							}
						}

						rip.rewardIcon.spriteName = CommonUtil.getRewardSpriteName(award.awardtype);
						// The two labels read as the fixed word "前" followed by the threshold,
						// e.g. ranking 10 shows "前" and "10".
						rip.basicRequirement.text = "前";
						rip.basicRequirementText.text = award.ranking.ToString ();
						rip.reward.text = CommonUtil.getRewardByType(award.awardtype, award.awardcount);
						rip.detailRequirement.text = getDetailRequirementForRankReward(award.ranking);
					}
				}

				isInited = true;

				// Refreshes the container anchors as soon as the rows exist, rather than leaving
				// it to the next Update.
				var _competitionReward = competitionReward.GetComponents<UIWidget>();
				foreach (var r in _competitionReward) {
					r.UpdateAnchors ();
				}
				var _rankReward = rankReward.GetComponents<UIWidget>();
				foreach (var r in _rankReward) {
					r.UpdateAnchors ();
				}
			} else {
				DialogRootController.instance.ShowDialog(DialogType.Timeout);
			}
		});
	}

	private void OnDisable()
	{
		// The counters must return to 0, or the next enable would place its first rows below empty
		// slots.
		competitionItemPos = 0;
		rankItemPos = 0;

		// Removing every row lets the next OnEnable rebuild from the server reply without
		// duplicating rows.
		foreach (Transform child in competitionReward.transform) {
			UnityEngine.Object.Destroy (child.gameObject);
		}
		foreach (Transform child in rankReward.transform) {
			UnityEngine.Object.Destroy (child.gameObject);
		}

		isInited = false;
	}

	private int getRewardRankCount(int nowCompetitionPos)
	{
		return 0;
	}

	private string getLeftTime()
	{
		// The text uses the Days, Hours and Minutes components of EndTime minus now, e.g. 1 day 2
		// hours 30 minutes gives "比赛剩余 1 天 2 小时30 分钟"; after EndTime the components are negative.
		TimeSpan tspan = CompetitionController.instance.competitions [GameData.nowCompetitionArrayPostion].EndTime - DateTime.Now;

		return "比赛剩余 " + tspan.Days + " 天 " + tspan.Hours + " 小时" + tspan.Minutes + " 分钟";
	}

	/// <summary>
	/// Maps the award condition (0 finish, 1 first place, 2 finish within time) to the row's first
	/// word; unknown conditions use the condition-0 word.
	/// </summary>
	private string getBasicRequriement(int condition)
	{
		string basicRequirement;
		switch (condition) {
		case 0:
			basicRequirement = "完成";
			break;
		case 1:
			basicRequirement = "夺得";
			break;
		case 2:
			basicRequirement = "时间";
			break;
		default:
			basicRequirement = "完成";
			break;
		}

		return basicRequirement;
	}

	/// <summary>
	/// For condition 2, the second text is timebefore parsed and formatted by
	/// CommonUtil.GetFormatTime; other conditions get fixed words, and unknown ones get the
	/// condition-0 text.
	/// </summary>
	private string getBasicRequriementText(int condition, string timebefore)
	{
		string basicRequirementText;
		switch (condition) {
		case 0:
			basicRequirementText = "比赛";
			break;
		case 1:
			basicRequirementText = "第一";
			break;
		case 2:
			basicRequirementText = CommonUtil.GetFormatTime(float.Parse (timebefore));
			break;
		default:
			basicRequirementText = "比赛";
			break;
		}

		return basicRequirementText;
	}

	/// <summary>
	/// Gives the longer explanation for each condition, with the same fallback to the condition-0
	/// text.
	/// </summary>
	private string getDetailRequirementForCompetitionReward(int condition)
	{
		string detailRequirement;
		switch (condition) {
		case 0:
			detailRequirement = "完成比赛赢得奖励";
			break;
		case 1:
			detailRequirement = "以第一名的成绩完成比赛";
			break;
		case 2:
			detailRequirement = "在规定时间内完成比赛";
			break;
		default:
			detailRequirement = "完成比赛赢得奖励";
			break;
		}

		return detailRequirement;
	}

	/// <summary>
	/// Builds the rank explanation around the threshold, e.g. ranking 10 gives "以前 10 名的成绩获得资格！".
	/// </summary>
	private string getDetailRequirementForRankReward(int ranking)
	{
		return "以前 " + ranking + " 名的成绩获得资格！";
	}
}
