/*
 * Claims the reward of one finished competition, chosen by nowCompetitionRewardArrayPos. After the
 * server confirms, it updates local currency from the reward info, destroys the gift icon, shows
 * the received mark and ignores further clicks. A failed call shows the timeout dialog.
 */
using UnityEngine;

public class GetCompetitionRewardButton : MonoBehaviour {

    public UILabel competitionName;
    public UISprite competitionImage;
    public GameObject giftIcon;
    public GameObject haveGet;

    private bool isGetReward = false;
    public int nowCompetitionRewardArrayPos = -1;
    void OnClick()
    {
        if (isGetReward)
        {
            return;
        }
        // The GameData position is set before the connection check, so it changes even when the
        // claim stops offline.
        GameData.nowCompetitionRewardArrayPos = nowCompetitionRewardArrayPos;
        CalculatedRewardInfo finishedCompInfo = CompetitionController.instance.finishedCompetitions[nowCompetitionRewardArrayPos].calculatedRewardInfo;
        if (!InterfaceForServer.isNetworkConnected())
        {
            DialogRootController.instance.ShowDialog(DialogType.NoConnection);
            return;
        }
        InterfaceForServer.GetAward(true, finishedCompInfo, (ondone) =>
        {
            if (ondone)
            {
                // Entry 0 is skipped, and entry i updates local reward type i − 1; for example,
                // rewardInfo[1] goes to type 0.
                for (int i = 1; i < finishedCompInfo.rewardInfo.Count; i++)
                {
                    //更新本地的金币数据
                    CommonUtil.setLocalRewardByType(i - 1, (int)finishedCompInfo.rewardInfo[i]);
                }
                NGUITools.Destroy(giftIcon);
                haveGet.SetActive(true);
                isGetReward = true;
                DialogRootController.instance.ShowDialog(DialogType.GetReward);
            }
            else
            {
                DialogRootController.instance.ShowDialog(DialogType.Timeout);
            }
        });
    }
}
