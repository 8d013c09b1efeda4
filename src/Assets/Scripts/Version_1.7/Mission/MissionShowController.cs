/*
 * Keeps one mission row on screen in step with its MissionData and pays out the reward when the
 * player claims it. Update runs every frame and is also called from Start and OnEnable. Each run
 * fetches the data from dailyMissions if none is assigned. It rebuilds the text and icon only when
 * the mission level changes, then refreshes the progress bar and claim button from the current
 * level's state. ReceiveReward grants the reward and marks the level Received. It then either
 * moves to the next level through the server, which animates the row out and back in, or stores
 * the final state; the next Update shows the result.
 */
using UnityEngine;

public class MissionShowController : MonoBehaviour
{
    public MissionData missionData;
    public int missionIndex;
    public DailyMissions dailyMissions;

    public UILabel nameLabel;
    public UILabel typeLabel;
    public UILabel rewardCountLabel;
    public UILabel descriptionLabel;

    public UISlider progressSlider;
    public UILabel progressLabel;

    public GameObject receivedButtonGO;
    public UIButton receivedButton;
    public UILabel receivedLabel;

    public UISprite iconSprite;
    public PropSelectedInfo propSelectedInfo;

    /// <summary>
    /// Entry of missionData.missinInfo for the current level; only UpdateMissionInfo sets it, so
    /// the other methods depend on that having run first.
    /// </summary>
    private MissionInfo missionInfo;

    /// <summary>
    /// These cache the last values drawn and start at -1, so for the usual non-negative values the
    /// first update redraws the labels and progress.
    /// </summary>
    private int missionLevel = -1;
    private int exeCount = -1;
    private int totalCount = -1;

    void Start()
    {
        // Start and OnEnable run the same refresh, so the row is correct on the first frame it is
        // shown rather than one frame later.
        Update();
    }

    void OnEnable()
    {
        Update();
    }

    void Update()
    {
        UpdateMissionInfo();
    }

    private void UpdateMissionInfo()
    {
        // The data is looked up by missionIndex only when none was assigned beforehand; once set,
        // it is kept.
        if (missionData == null)
        {
            missionData = dailyMissions.GetMissionData(missionIndex);
        }

        // A level change is the only trigger for relabeling, since name, reward and description
        // come from the level's entry; e.g. after ReceiveReward moves level 0 to 1, the next frame
        // switches to missinInfo[1].
        if (missionLevel != missionData.missionLevel)
        {
            missionLevel = missionData.missionLevel;
            missionInfo = missionData.missinInfo[missionData.missionLevel];
            UpdateLabel();
        }
        // These run every frame but compare cached values or active flags first, so the UI is only
        // written when something changed.
        UpdateProgress();
        UpdateButton();
    }

    private void UpdateLabel()
    {
        nameLabel.text = missionData.missionName;
        // The count is prefixed with "x", e.g. a reward of 50 shows "x50".
        rewardCountLabel.text = "x" + missionInfo.reward.rewardCount;
        UpdateIcon();

        UpdateTypeLabel();
        UpdateDescriptionLabel();
    }

    private void UpdateIcon()
    {
        // Unknown reward types clear the sprite name instead of keeping the previous icon.
        switch (missionInfo.reward.type)
        {
            case MissionRewardType.Coin:
                iconSprite.spriteName = "Icon_More_Gold";
                break;
            case MissionRewardType.Diamond:
                iconSprite.spriteName = "Icon_More_Gem";
                break;
            case MissionRewardType.Performance:
                iconSprite.spriteName = "Icon_Prop_Performance";
                break;
            case MissionRewardType.Reserve:
                iconSprite.spriteName = "Icon_Prop_Reserve_Doubled";
                break;
            case MissionRewardType.RevivalSprint:
                iconSprite.spriteName = "Icon_Prop_RevivalSprint";
                break;
            case MissionRewardType.Shield:
                iconSprite.spriteName = "Icon_Prop_Shield";
                break;
            case MissionRewardType.StartSprint:
                iconSprite.spriteName = "Icon_Prop_StartSprint";
                break;
            default:
                iconSprite.spriteName = string.Empty;
                break;
        }
    }

    private void UpdateTypeLabel()
    {
        // Any mission type other than Add_Up or Daily shows "Error".
        switch (missionData.type)
        {
            case MissionType.Add_Up:
                typeLabel.text = "累计";
                break;
            case MissionType.Daily:
                typeLabel.text = "日常";
                break;
            default:
                typeLabel.text = "Error";
                break;
        }
    }

    private void UpdateDescriptionLabel()
    {
        // The text is built in two parts: a prefix from the mission type, then a phrase for the
        // task kind with totalCount inserted. For example, a Daily PassLevel task with totalCount
        // 3 gives the daily prefix followed by the pass-level phrase containing 3.
        string description = string.Empty;
        switch (missionData.type)
        {
            case MissionType.Add_Up:
                description = "累计";
                break;
            case MissionType.Daily:
                description = "当日累计";
                break;
            default:
                description = "Error";
                break;
        }
        switch (missionInfo.type)
        {
            case MissionInfoType.GetCoin:
                description += "在比赛中收集" + missionInfo.totalCount + "金币";
                break;
            case MissionInfoType.PassLevel:
                description += "通过" + missionInfo.totalCount + "场比赛";
                break;
            case MissionInfoType.Knocked:
                description += "击倒对手" + missionInfo.totalCount + "次";
                break;
            case MissionInfoType.BuyProp:
                description += "使用" + missionInfo.totalCount + "次道具";
                break;
            case MissionInfoType.Roller:
                description += "表演桶滚特技" + missionInfo.totalCount + "次";
                break;
            case MissionInfoType.Spiral:
                description += "表演水平螺旋特技" + missionInfo.totalCount + "次";
                break;
            case MissionInfoType.UpdateMotor:
                description += "强化升级赛车" + missionInfo.totalCount + "次";
                break;
            default:
                description += "Error";
                break;
        }
        descriptionLabel.text = description;
    }

    private void UpdateProgress()
    {
        // Only Undone levels show the slider; every other state hides it.
        if (missionInfo.state == MissionState.Undone)
        {
            if (!progressSlider.gameObject.activeInHierarchy)
            {
                progressSlider.gameObject.SetActive(true);
            }

            // Redraws only when the count or the target changed. With 3 of 5 done the slider gets
            // 0.6 and the label "3/5"; the float casts avoid integer division, which would give 0.
            if (exeCount != missionData.exeCount || totalCount != missionInfo.totalCount)
            {
                exeCount = missionData.exeCount;
                totalCount = missionInfo.totalCount;

                progressSlider.value = (float)missionData.exeCount / (float)missionInfo.totalCount;
                progressLabel.text = missionData.exeCount + "/" + missionInfo.totalCount;

                // Reaching the target sets Done on the shared MissionInfo here, so UpdateButton in
                // the same call already shows the claim button.
                if (missionData.exeCount >= missionInfo.totalCount)
                {
                    missionInfo.state = MissionState.Done;
                }
            }
        }
        else
        {
            if (progressSlider.gameObject.activeInHierarchy)
            {
                progressSlider.gameObject.SetActive(false);
            }
        }
    }

    private void UpdateButton()
    {
        // The button is hidden while Undone. It is shown and enabled for Done, and shown disabled
        // for any other state. The isEnabled checks make the label change only once per
        // transition.
        if (missionInfo.state == MissionState.Undone)
        {
            if (receivedButtonGO.activeInHierarchy)
            {
                receivedButtonGO.SetActive(false);
            }
        }
        else
        {
            if (!receivedButtonGO.activeInHierarchy)
            {
                receivedButtonGO.SetActive(true);
            }
            if (missionInfo.state == MissionState.Done)
            {
                if (receivedButton.isEnabled == false)
                {
                    receivedButton.isEnabled = true;
                    receivedLabel.text = "领取";
                }
            }
            else
            {
                if (receivedButton.isEnabled == true)
                {
                    receivedButton.isEnabled = false;
                    receivedLabel.text = "已领取";
                }
            }
        }
    }

    public void ReceiveReward()
    {
        // Gold and diamonds are sent as the new absolute total, e.g. 1000 gold plus a 200 reward
        // sends 1200. Props go through propSelectedInfo. The completion callbacks are empty, so
        // the method carries on without waiting for them.
        switch (missionInfo.reward.type)
        {
            case MissionRewardType.Coin:
                InterfaceForServer.GoldChange(GameData.goldCount + missionInfo.reward.rewardCount, (ondone) =>
                    {
                    });
                GameAnalytics.CoinBonusAnaytics(missionInfo.reward.rewardCount, CostType.Gold, Umeng.GA.BonusSource.Task);
                break;
            case MissionRewardType.Diamond:
                InterfaceForServer.DiamondChange(GameData.diamondCount + missionInfo.reward.rewardCount, (ondone) =>
                    {
                    });
                GameAnalytics.CoinBonusAnaytics(missionInfo.reward.rewardCount, CostType.Diamond, Umeng.GA.BonusSource.Task);
                break;
            case MissionRewardType.Performance:
                propSelectedInfo.AddPropsCount(PropType.Performance, missionInfo.reward.rewardCount, true, (ondone) =>
                {
                });
                break;
            case MissionRewardType.Reserve:
                propSelectedInfo.AddPropsCount(PropType.Reserve, missionInfo.reward.rewardCount, true, (ondone) =>
                {
                });
                break;
            case MissionRewardType.RevivalSprint:
                propSelectedInfo.AddPropsCount(PropType.RevivalSprint, missionInfo.reward.rewardCount, true, (ondone) =>
                {
                });
                break;
            case MissionRewardType.Shield:
                propSelectedInfo.AddPropsCount(PropType.Shield, missionInfo.reward.rewardCount, true, (ondone) =>
                {
                });
                break;
            case MissionRewardType.StartSprint:
                propSelectedInfo.AddPropsCount(PropType.StartSprint, missionInfo.reward.rewardCount, true, (ondone) =>
                {
                });
                break;
            default:
                break;
        }
        // Received is set before branching so the final-level branches below store that state.
        missionInfo.state = MissionState.Received;

        // If a higher level exists, the level is advanced from GameData's entry. The new level
        // starts Done if exeCount already meets its target and Undone otherwise; e.g. an exeCount
        // of 12 against a next target of 10 gives Done. The row animates only once the server call
        // reports back.
        if (missionData.missionLevel < missionData.missinInfo.Length - 1)
        {
            missionData.missionLevel = GameData.missionDatas[missionData.missionIndex].missionLevel + 1;
            if (missionData.exeCount < missionData.missinInfo[missionData.missionLevel].totalCount)
            {
                GameData.missionDatas[missionData.missionIndex].state = MissionState.Undone;
            }
            else
            {
                GameData.missionDatas[missionData.missionIndex].state = MissionState.Done;
            }
            InterfaceForServer.MissionChange(missionData.missionIndex, missionData.missionLevel, missionData.exeCount, GameData.missionDatas[missionData.missionIndex].state, (ondone) =>
                {
                    PlayUpdateAnimation();
                });
        }
        else if (missionData.type == MissionType.Add_Up)
        {
            // Last level of an Add_Up mission: Received is stored in GameData, under a local key
            // built from the index, and on the server.
            GameData.missionDatas[missionData.missionIndex].state = missionInfo.state;
            CommonUtil.SetDataInt("Mission" + missionData.missionIndex + "State", (int)missionInfo.state);
            InterfaceForServer.MissionStateChange(missionData.missionIndex, missionInfo.state, null);
        }
        else
        {
            // Last level of a daily mission: the state is stored in dailyMissionDatas and a local
            // key only, with no server call.
            GameData.dailyMissionDatas[missionIndex].missionData.state = missionInfo.state;
            CommonUtil.SetDataInt("DailyMission" + missionIndex + "State", (int)missionInfo.state);
        }
        // The success sound plays on every claim, whichever branch ran.
        SoundManager.instance.PlayBuySuccess();
    }

    private void PlayUpdateAnimation()
    {
        // Slides the row down to local y -500 over 0.5 s; iTween then calls EndAnimation by name
        // through "oncomplete", so renaming that method stops the second half.
        iTween.MoveTo(gameObject, iTween.Hash("y", -500f, "islocal", true, "time", 0.5f, "oncomplete", "EndAnimation"));
    }

    private void EndAnimation()
    {
        // The row jumps above to y 500 and slides back to 0, so it seems to leave and re-enter
        // while showing the next level.
        gameObject.transform.localPosition = new Vector3(0f, 500f, 0f);
        iTween.MoveTo(gameObject, iTween.Hash("y", 0f, "islocal", true, "time", 0.5f));
    }
}
