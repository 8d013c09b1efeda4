/*
 * Runs the panel shown over a locked season. Each frame (unless an animation is playing) it
 * chooses between the tip shown while the previous season is still locked and the buy tip with its
 * unlock button. It also writes the required star count into the label. ShowUnLockAnimation hides
 * the panel parts, stops and resets the light effects, and shakes the lock icon for half a second.
 * AllFadeOut then shrinks and fades the pieces for one second, and FinishAnimation tells the lock
 * button's UnLockSeasonButton to end.
 */
using UnityEngine;

public class SeasonLockInfo : MonoBehaviour
{
    public SeasonData seasonData;
    public GameObject noBuyTip;
    public GameObject buyTip;
    public GameObject otherTip;
    public GameObject lockButton;
    public GameObject starInfo;
    public UILabel starCountLabel;
    public GameObject lockIcon;
    public GameObject lockIconBG;
    public GameObject lockLight;
    public GameObject lockLightBG;

    /// <summary>
    /// Holds the last lockNeedStarNum written to the label, not stars collected; -1 forces the
    /// first write.
    /// </summary>
    private int starCount = -1;

    // Use this for initialization
    void Start()
    {
        Update();
    }

    void OnEnable()
    {
        Update();
    }
    // Update is called once per frame
    void Update()
    {
        if (GameData.isPlayAnimation)
        {
            return;
        }

        // Season 0 has no previous season, so it always takes the buy branch.
        if (seasonData.seasonIndex > 0 && GameData.seasonDatas[seasonData.seasonIndex - 1].isLock)
        {
            if (!noBuyTip.activeInHierarchy)
            {
                noBuyTip.SetActive(true);
            }
            if (otherTip.activeInHierarchy)
            {
                otherTip.SetActive(false);
            }
            if (buyTip.activeInHierarchy)
            {
                buyTip.SetActive(false);
            }
            if (lockButton.activeInHierarchy)
            {
                lockButton.SetActive(false);
            }
        }
        else
        {
            if (noBuyTip.activeInHierarchy)
            {
                noBuyTip.SetActive(false);
            }
            if (!otherTip.activeInHierarchy)
            {
                otherTip.SetActive(true);
            }
            if (!buyTip.activeInHierarchy)
            {
                buyTip.SetActive(true);
            }
            if (!lockButton.activeInHierarchy)
            {
                lockButton.SetActive(true);
            }
        }

        if (starCount != seasonData.lockNeedStarNum)
        {
            starCount = seasonData.lockNeedStarNum;
            // Appending string.Empty turns the integer into label text.
            starCountLabel.text = seasonData.lockNeedStarNum + string.Empty;
        }
    }

    public void ShowUnLockAnimation()
    {
        //设置物体状态
        starInfo.SetActive(false);
        noBuyTip.SetActive(false);
        otherTip.SetActive(false);
        buyTip.SetActive(false);
        lockButton.SetActive(false);

        //重置状态
        lockLight.GetComponent<TweenReplay>().enabled = false;
        lockLight.GetComponent<TweenAlpha>().enabled = false;
        lockLight.GetComponent<UISprite>().alpha = 1f;

        lockLightBG.GetComponent<TweensReplay>().enabled = false;
        lockLightBG.GetComponent<TweenAlpha>().enabled = false;
        lockLightBG.GetComponent<TweenScale>().enabled = false;
        lockLightBG.GetComponent<UISprite>().alpha = 1f;
        lockLightBG.transform.localScale = Vector3.one;

        // Called with no target, this stops every running iTween tween before the shake starts.
        iTween.Stop();

        // ignoretimescale keeps the shake running when time is scaled, and oncomplete calls
        // AllFadeOut on this object after 0.5 seconds.
        iTween.ShakeRotation(lockIcon,
            iTween.Hash("z", 90f,
            "time", 0.5f,
            "ignoretimescale", true,
            "oncompletetarget", this.gameObject,
            "oncomplete", "AllFadeOut"));
    }

    public void AllFadeOut()
    {
        TweenAlpha.Begin(lockIcon, 1f, 0f);

        iTween.ScaleTo(lockLight, iTween.Hash("x", 0.01f, "y", 0.01f, "ignoretimescale", true, "time", 1f));
        TweenAlpha.Begin(lockLight, 1f, 0f);

        iTween.ScaleTo(lockLightBG, iTween.Hash("x", 3f, "y", 3f, "ignoretimescale", true, "time", 1f));
        TweenAlpha.Begin(lockLightBG, 1f, 0f);

        iTween.ScaleTo(lockIconBG, iTween.Hash("x", 0.01f, "y", 0.01f, "ignoretimescale", true, "time", 1f));
        TweenAlpha.Begin(lockIconBG, 1f, 0f);

        // The one-second delay matches the duration of the fades and scales above.
        Invoke("FinishAnimation", 1f);
    }

    public void FinishAnimation()
    {
        lockButton.GetComponent<UnLockSeasonButton>().EndAnimation();
    }
}
