/*
 * Sets up one day tile of the daily login reward row from the login count in RewardDate. Days
 * before loginCount+1 are greyed with the received mark. The day equal to loginCount+1 is today's
 * claimable tile and registers its amount and type with RewardDate. Later days are greyed and
 * disabled. ReceviedReward plays a sound and tells RewardDate that today's reward was taken.
 */
using UnityEngine;

public class RewardReceiveButon : MonoBehaviour {

    public int dayCount;
    public int rewardCount;
    public DailyRewardType rewardType;

    public UILabel dayLabel;
    public UILabel rewardLabel;
    public UISprite icon;
    public UISprite todayBG;
    public UISprite otherBG;
    public UISprite receviedLabel;
    public UIButton receviedButton;

    void Start()
    {
        // A dayCount of 0 leaves the tile exactly as the scene set it.
        if (dayCount == 0) { return; }
        dayLabel.text = "第" + CommonUtil.GetChineseNum(dayCount) + "天";
        rewardLabel.text = "x" + rewardCount;
        // Example: if getLoginCount() returns 2, days 1 and 2 are past, day 3 is today and days 4
        // onward are future.
        if (dayCount < (RewardDate.sharedInstance().getLoginCount() + 1))
        {
            dayLabel.gradientTop = Color.grey;
            dayLabel.gradientBottom = Color.grey;
            dayLabel.color = Color.gray;
            todayBG.gameObject.SetActive(false);
            otherBG.color = Color.grey;
            receviedLabel.gameObject.SetActive(true);
            icon.color = Color.grey;
            rewardLabel.color = Color.grey;
            receviedButton.enabled = false;
        }
        else if (dayCount == (RewardDate.sharedInstance().getLoginCount() + 1))
        {
            otherBG.gameObject.SetActive(false);
            receviedLabel.gameObject.SetActive(false);
            receviedButton.enabled = true;
            RewardDate.sharedInstance().SetRewardCount(rewardCount, rewardType);
        }
        else
        {
            dayLabel.gradientTop = Color.grey;
            dayLabel.gradientBottom = Color.grey;
            todayBG.gameObject.SetActive(false);
            receviedLabel.gameObject.SetActive(false);
            receviedButton.enabled = false;
        }
    }

    public void ReceviedReward()
    {
        SoundManager.instance.PlayBuySuccess();
        RewardDate.sharedInstance().receivedTodayReward();
        
    }
}
