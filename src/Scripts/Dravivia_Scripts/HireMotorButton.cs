/*
 * Controls the hire button for the motor shown by MotorShowController, checking every frame. The
 * button is enabled only for a motor that is not hired, is locked and has a non-Lottery unlock
 * cost, and only then are the hire cost icon and label refreshed. HireMotor checks gold against
 * the hire cost, sends the hire to the server and plays success on callback. With too little gold
 * it opens the gold offer dialog.
 */
using UnityEngine;

public class HireMotorButton : MonoBehaviour {

    public DialogRootController rootController;
    public MotorShowController showController;
    public UIButton uiButton;
    public GameObject[] costIcons;
    public UILabel costLabel;
    
    // Use this for initialization
    void Start() {
        Update();
    }

    void OnEnable() {
        Update();
    }

    private MotorData motorData;
    private int showIndex = -1;

    private CostType costType = CostType.None;
    /// <summary>
    /// costValue starts at 0, so a hire cost of 0 is never written to the label unless another
    /// value was shown first.
    /// </summary>
    private int costValue;
    // Update is called once per frame
    void Update() {
        UpdateCurrentMotor();
        if (motorData.isHired) {
            if (uiButton.isEnabled) {
                uiButton.isEnabled = false;
            }
            return;
        }
        if (motorData.isLock) {
            if (motorData.unLockCost.type == CostType.Lottery) {
                if (uiButton.isEnabled) {
                    uiButton.isEnabled = false;
                }
            }
            else {
                if (!uiButton.isEnabled) {
                    uiButton.isEnabled = true;
                }
            }
        }
        else {
            if (uiButton.isEnabled) {
                uiButton.isEnabled = false;
            }
            // Unlocked motors stop here with the button disabled and their cost display not
            // refreshed.
            return;
        }
        if (costType != motorData.hiredCost.type) {
            costType = motorData.hiredCost.type;
            motorData.hiredCost.UpdateIcon(costIcons);
        }
        if (costValue != motorData.hiredCost.value) {
            costValue = motorData.hiredCost.value;
            motorData.hiredCost.UpdateLabel(costLabel);
        }
    }

    private void UpdateCurrentMotor() {
        if (showIndex != showController.showIndex) {
            showIndex = showController.showIndex;
            motorData = showController.Motors[showIndex].GetComponent<MotorData>();
        }
    }

    public void HireMotor() {
        if (GameData.goldCount >= motorData.hiredCost.value) {
            GameAnalytics.EventAnaytics("Button_Click_HireMotor_" + motorData.motorType);
            // Sends the remaining gold and the next hire count; for example, 500 gold and a cost
            // of 200 sends 300.
            InterfaceForServer.MotorHired(GameData.goldCount - motorData.hiredCost.value, motorData.motorIndex, GameData.motorDatas[motorData.motorIndex].hiredTimes + 1, (ondone2) => {
                CostSuccess();
            });
        }
        else {
            DialogRootController.instance.ShowDialog(DialogType.GoldSpree);
        }
    }

    public void CostSuccess() {
        
        GameAnalytics.BuyPropAnaytics("Hire_" + motorData.motorType.ToString(), motorData.hiredCost.type, motorData.hiredCost.value);
       
        SoundManager.instance.PlayBuySuccess();
    }

}
