/*
 * Keeps a buy button in step with the motor shown by MotorShowController, checking every frame.
 * Update first reloads MotorData when the show index changes. It then enables the button only for
 * hired motors whose unlock cost is not Lottery, and shows either the promo and handsel costs or
 * the unlock cost. The cached type and value fields make icons and labels redraw only when the
 * shown cost changes. A tip panel appears for motors flagged isShowTip, with text chosen by show
 * index.
 */
using UnityEngine;

public class OtherBuyMotorButton : MonoBehaviour {
    public DialogRootController rootController;
    public MotorShowController showController;
    public UIButton uiButton;
    public UILabel costLabel;
    public GameObject[] costIcons;
    public GameObject handselTag;
    public UILabel handselLabel;
    public GameObject[] handselIcons;
    public GameObject sideLight;
    public GameObject tips;
    public UILabel tipsLabel;
    public UILabel tipsDownLabel;
    // Use this for initialization
    void Start() {
        // Start and OnEnable run Update once, so the button state is right as soon as it is shown.
        Update();
    }
    void OnEnable() {
        Update();
    }

    private MotorData motorData;
    /// <summary>
    /// Starting at -1 makes the first UpdateCurrentMotor call load MotorData for any valid
    /// controller index.
    /// </summary>
    private int showIndex = -1;

    /// <summary>
    /// Last cost drawn, compared with the motor's cost so UpdateIcon and UpdateLabel run only on a
    /// change.
    /// </summary>
    private CostType costType = CostType.None;
    private int costValue = -1;

    private CostType handselType = CostType.None;
    private int handselValue = -1;
    // Update is called once per frame
    void Update() {
        UpdateCurrentMotor();
        if (motorData.isHired) {
            if (motorData.unLockCost.type == CostType.Lottery) {
                if (uiButton.isEnabled) {
                    uiButton.isEnabled = false;
                }
                if (sideLight.activeInHierarchy) {
                    sideLight.SetActive(false);
                }
            } else {
                if (!uiButton.isEnabled) {
                    uiButton.isEnabled = true;
                }
                if (!sideLight.activeInHierarchy) {
                    sideLight.SetActive(true);
                }
            }
        } else {
            if (uiButton.isEnabled) {
                uiButton.isEnabled = false;
            }
            if (sideLight.activeInHierarchy) {
                sideLight.SetActive(false);
            }
            // Unhired motors stop here, so the cost labels, handsel tag and tips keep what they
            // last showed.
            return;
        }
        // Handsel motors show the promo cost plus the handsel cost under its tag. costType and
        // costValue are shared with the unlock branch, so switching motors redraws whichever cost
        // differs.
        if (motorData.isHandsel) {
            if (costType != motorData.promoCost.type) {
                costType = motorData.promoCost.type;
                motorData.promoCost.UpdateIcon(costIcons);
            }
            if (costValue != motorData.promoCost.value) {
                costValue = motorData.promoCost.value;
                motorData.promoCost.UpdateLabel(costLabel);
            }
            if (!handselTag.activeInHierarchy) {
                handselTag.SetActive(true);
            }
            if (handselType != motorData.handselCost.type) {
                handselType = motorData.handselCost.type;
                motorData.handselCost.UpdateIcon(handselIcons);
            }
            if (handselValue != motorData.handselCost.value) {
                handselValue = motorData.handselCost.value;
                motorData.handselCost.UpdateLabel(handselLabel);
            }
        } else {
            if (costType != motorData.unLockCost.type) {
                costType = motorData.unLockCost.type;
                motorData.unLockCost.UpdateIcon(costIcons);
            }
            if (costValue != motorData.unLockCost.value) {
                costValue = motorData.unLockCost.value;
                motorData.unLockCost.UpdateLabel(costLabel);
            }
            if (handselTag.activeInHierarchy) {
                handselTag.SetActive(false);
            } 
        }

        
        if (motorData.isShowTip) {
            if (!tips.activeInHierarchy) {
                tips.SetActive(true);
            }
            // Indexes 3 and 4 each have their own text, and 5 through 10 except 8 share one. Any
            // other index keeps the previous text.
            if (showIndex == 3) {
                tipsLabel.text = "充4元钻石";
                tipsDownLabel.text = "免费赠车";
            } else if (showIndex == 4) {
                tipsLabel.text = "充6元钻石";
                tipsDownLabel.text = "免费赠车";
            } else if (showIndex >= 5 && showIndex <= 10 && showIndex != 8) {
                tipsLabel.text = "车辆促销";
                tipsDownLabel.text = "赠送钻石";
            }
        } else {
            if (tips.activeInHierarchy) {
                tips.SetActive(false);
            }
        }
    }

    void UpdateCurrentMotor() {
        if (showIndex != showController.showIndex) {
            showIndex = showController.showIndex;
            motorData = showController.Motors[showIndex].GetComponent<MotorData>();
        }
    }
}
