/*
 * Keeps the top bar's gold, diamond and star counts in step with GameData, and hides the bar while
 * the menu shows the motor view. Each frame, Update compares the menu type with isShowInMotorView,
 * so the four objects are toggled only when the view changes, and then polls the three counts. A
 * gold or diamond change starts an iTween value tween from the last shown number to the new one,
 * and iTween calls UpdateGoldText or UpdateDiamondText by name at each step. Stars skip the tween
 * and are written straight to their label.
 */
using UnityEngine;

public class TopBoardController : MonoBehaviour
{
    public MenuRootController rootController;

    public GameObject gold;

    public UILabel goldLabel;

    public GameObject diamond;

    public UILabel diamondLabel;

    public GameObject star;

    public UILabel starLabel;

    public GameObject backGround;

    private bool isShowInMotorView;

    private float goldTime;
    /// <summary>
    /// -1 makes the first poll differ from the stored count, so a tween starts at once; for
    /// example, the first gold tween counts from -1 up to the stored value.
    /// </summary>
    private int goldCount = -1;

    private float diamondTime;
    private int diamondCount = -1;

    private int starCount = -1;

    // Use this for initialization
    private void Start()
    {
        isShowInMotorView = false;
        // One Update pass at start sets the bar's visibility and counts before the first frame is
        // drawn.
        Update();
    }

    // Update is called once per frame
    private void Update()
    {
        if (rootController.currentType() == MenuType.MOTOR_VIEW && !isShowInMotorView)
        {
            ShowInMotorView();
        }

        if (rootController.currentType() != MenuType.MOTOR_VIEW && isShowInMotorView)
        {
            ShowNormal();
        }

        UpdateGold();
        UpdateDiamond();
        UpdateStar();
    }

    private void ShowInMotorView()
    {
        isShowInMotorView = true;
        gold.SetActive(false);
        diamond.SetActive(false);
        star.SetActive(false);
        backGround.SetActive(false);
    }

    private void ShowNormal()
    {
        isShowInMotorView = false;
        gold.SetActive(true);
        diamond.SetActive(true);
        star.SetActive(true);
        backGround.SetActive(true);
    }
    private void UpdateGold()
    {
        if (goldCount != GameData.goldCount)
        {
            // The cached count takes the new value right after the tween starts, so the next
            // change tweens from this target, e.g. 100 to 150, then 150 to 200.
            iTween.ValueTo(gameObject, iTween.Hash("from", goldCount, "to", GameData.goldCount,
                    "onupdate", "UpdateGoldText", "ignoretimescale", true));
            goldCount = GameData.goldCount;
        }
    }

    /// <summary>
    /// Public because iTween finds it through the name given as "onupdate"; renaming it stops the
    /// label from counting.
    /// </summary>
    public void UpdateGoldText(int value)
    {
        goldLabel.text = value + "";
    }

    private void UpdateDiamond()
    {
        if (diamondCount != GameData.diamondCount)
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", diamondCount, "to", GameData.diamondCount,
                    "onupdate", "UpdateDiamondText", "ignoretimescale", true));
            diamondCount = GameData.diamondCount;
        }
    }

    public void UpdateDiamondText(int value)
    {
        diamondLabel.text = value + "";
    }

    private void UpdateStar()
    {
        if (starCount != GameData.allStarCount)
        {
            starCount = GameData.allStarCount;
            starLabel.text = starCount + "";
        }
    }
}
