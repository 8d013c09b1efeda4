/*
 * Start copies each prize's weight into Probabilities and shows the cost icon, cost and draw
 * count. A click resets the scroll bar, locks the scroll view and starts every prize item's
 * animation. AnimationFinished gives scrolling back to the user. The index drawn by
 * CommonUtil.ChooseProbabilities is only logged here.
 */
using System;
using UnityEngine;
/// <summary>
/// 抽奖按钮
/// </summary>
public class LotteryStartButton : MonoBehaviour {


    /// <summary>
    /// 抽奖消耗类型
    /// </summary>
    public LotteryCostType costType;

    /// <summary>
    /// 抽奖消耗数量
    /// </summary>
    public int costCount;

    /// <summary>
    /// 抽奖的次数
    /// </summary>
    public int lotteryCount;

    /// <summary>
    /// 抽奖可以抽中的物品
    /// </summary>
    public LotteryData[] lotteryDatas;
    /// <summary>
    /// Same length and order as lotteryDatas.
    /// </summary>
    private int[] Probabilities;
    public GameObject[] PrizeItems;

    /// <summary>
    /// 由于动画的循环播放，目前使用scrollbar保证动画在列表正中间停止
    /// </summary>
    public UIScrollBar scrollBar;

    /// <summary>
    /// 动画的显示，动画结束后，ScrollView设置为可拖动
    /// </summary>
    public UIScrollView scrollView;

    public UILabel costLabel;
    public GameObject coinIcon;
    public GameObject diamondIcon;
    public UILabel infoLabel;
	// Use this for initialization
	void Start () {
        InitProbabilities();
        ShowLotteryInfo();
	}

    void InitProbabilities()
    {
        Probabilities = new int[lotteryDatas.Length];
        for(int i =0;i<Probabilities.Length;i++)
        {
            Probabilities[i] = lotteryDatas[i].probabilities;
        }
    }

    /// <summary>
    /// 显示抽奖的信息
    /// </summary>
    void ShowLotteryInfo()
    {
        switch (costType)
        {
            case LotteryCostType.Coin:
                coinIcon.SetActive(true);
                diamondIcon.SetActive(false);
                break;
            case LotteryCostType.Diamond:
                coinIcon.SetActive(false);
                diamondIcon.SetActive(true);
                break;
            // Any other cost type shows the diamond icon, the same as Diamond.
            default:
                coinIcon.SetActive(false);
                diamondIcon.SetActive(true);
                break;
        }
        costLabel.text = costCount + string.Empty;
        infoLabel.text = lotteryCount + "次夺宝";
    }

    /// <summary>
    /// 在开个抽奖界面的时候将这个设为可用，就开始播放，播放完毕后，将界面滑动停止。
    /// 滑动停止后，按钮时不可用的。
    /// </summary>
    private void ShowAnimation()
    {
        // The scroll bar is reset to 0 and the view disabled, so the list cannot be dragged while
        // the items animate.
        scrollBar.value = 0f;
        scrollView.enabled = false;
        for (int i = 0; i < PrizeItems.Length; i++)
        {
            PrizeItems[i].GetComponent<ItemLotteryAnimation>().StartLottery();
        }
    }

    /// <summary>
    /// 动画播放结束后，滚动界面需要重新交给用户控制
    /// </summary>
    public void AnimationFinished()
    {
        scrollBar.value = 0f;
        scrollView.enabled = true;
    }

    public void OnClick()
    {
        ShowAnimation();
        // The chosen index is only written to the log; this method awards nothing.
        Debug.Log("Lottery Index : "+CommonUtil.ChooseProbabilities(Probabilities));
    }

}
