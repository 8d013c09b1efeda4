/*
 * Sets the weekly sign-in title and login count from the RewardDate singleton once, in Start, so
 * later changes are not shown.
 */
using UnityEngine;

public class RewardDialog : MonoBehaviour {
	
	public UILabel title;
	public UILabel count;
	
	// Use this for initialization
	void Start () {
		title.text = "第" + RewardDate.sharedInstance().getCurrentWeek() + "周签到奖励";
		count.text = RewardDate.sharedInstance().getLoginCount().ToString();
	}
}
