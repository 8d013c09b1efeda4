/*
 * Builds one reward row per exchange reward each time the dialog is enabled, and destroys them on
 * disable, so rows never accumulate.
 */
using UnityEngine;

public class ExchangeRewardDialog : MonoBehaviour
{
	public GameObject grid;

	private GameObject gridItem;

	void OnEnable()
	{
		for (int index = 0; index < CompetitionController.instance.exchangeRewards.Count; index ++) {		
			gridItem = NGUITools.AddChild(grid, (GameObject)Resources.Load("FinishedRewardItem"));
			// The first character is read as a hex digit for the reward type, and the rest is
			// shown as text. For example, "A500" gives type 10 and label "500".
			int rewardType = int.Parse (CompetitionController.instance.exchangeRewards[index].ToString().Substring(0, 1),System.Globalization.NumberStyles.AllowHexSpecifier);
			string content = CompetitionController.instance.exchangeRewards[index].ToString();
			content = content.Remove(0, 1);
			gridItem.GetComponent<FinishedRewardItem>().rewardIcon.spriteName = CommonUtil.getRewardSpriteName(rewardType);
			gridItem.GetComponent<FinishedRewardItem>().reward.text = content;
		}
		grid.GetComponent<UIBetterGrid>().SortBasedOnScrollMovement();
	}
	
	void OnDisable()
	{
		foreach (Transform child in grid.transform) {
			Destroy (child.gameObject);
		}
	}
}
