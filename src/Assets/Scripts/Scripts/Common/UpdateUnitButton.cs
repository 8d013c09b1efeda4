/*
 * Drives the upgrade button for one motor unit type on the motor screen and sends the upgrade
 * request. Each frame it finds the unit of the shown motor whose type matches. While a higher
 * grade exists, it shows the button with that grade's cost; at the top grade it hides the button
 * and shows the max tag. A click calls UpdateUnit, which sends a guided upgrade, sends a paid
 * upgrade when gold covers the cost, or opens the gold dialog; CostSuccess runs from the server
 * call's callback.
 */
using Umeng;

using UnityEngine;

public class UpdateUnitButton : MonoBehaviour {

    public MotorUnitType type;

    public UILabel costLabel;

    public GameObject[] costIcons;

    public UIButton updateButton;

    public GameObject maxTag;

    public MotorShowController showController;

    public DialogRootController rootController;

    private MotorData motorData;

    private MotorUnit motorUnit;

    private int costValue;

    private int showIndex = -1;

    /// <summary>
    /// None and -1 as starting values make the first frame draw the cost icon.
    /// </summary>
    private CostType costType = CostType.None;

    private int unitIndex = -1;

    // Use this for initialization
    private void Start ()
    {
        Update();
	}
	
    // Update is called once per frame
    private void Update()
    {
        UpdateCurrentMotor();
        // Grades index unitGradeInfos, so a next grade exists only below Length - 1; with 5
        // entries, grades 0 to 3 show a cost and grade 4 shows the max tag.
        if (motorUnit.unitGrade < motorUnit.unitGradeInfos.Length - 1)
        {
            if (!updateButton.gameObject.activeInHierarchy)
            {
                updateButton.gameObject.SetActive(true);
            }
            // Label and icon are rewritten only when the next cost's value or type changes, not on
            // every frame.
            if (costValue != motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.value)
            {
                costValue = motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.value;
                motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.UpdateLabel(costLabel);
                
            }
            if (costType != motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.type)
            {
                costType = motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.type;
                motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.UpdateIcon(costIcons);
            }
            if (maxTag.activeInHierarchy)
            {
                maxTag.SetActive(false);
            }
        }
        else if (motorUnit.unitGrade >= motorUnit.unitGradeInfos.Length - 1)
        {
            if (updateButton.gameObject.activeInHierarchy)
            {
                updateButton.gameObject.SetActive(false);
            }
            if(!maxTag.activeInHierarchy)
            {
                maxTag.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Reloads the unit only when the shown index changes. If several units share the type, the
    /// last match wins, and unitIndex keeps its position for the server call.
    /// </summary>
    private void UpdateCurrentMotor()
    {
        if (showIndex != showController.showIndex)
        {
            showIndex = showController.showIndex;
            motorData = showController.GetMotorData(showIndex);
            for (int i = 0; i < motorData.motorUnits.Length; i++)
            {
                if (motorData.motorUnits[i].type == type)
                {
                    motorUnit = motorData.motorUnits[i];
                    unitIndex = i;
                }
            }
        }
    }

    public void UpdateUnit()
    {
        GameAnalytics.EventAnaytics("Button_Click_Update_Motor_" + motorUnit.type.ToString());

        // During the menu guide, while the first motor's first unit is below grade 2, the upgrade
        // is sent with no gold check. It uses that first unit's grade plus one and passes the
        // current gold unchanged, and the guide then moves to its end-of-upgrade step.
        if (GameData.motorDatas[0].motorUnits[0].unitGrade < 2 && GameData.isShowMenuGuide)
        {
            InterfaceForServer.MotorUnitLevelUp(motorData.motorIndex, unitIndex, GameData.motorDatas[0].motorUnits[0].unitGrade + 1,
                    GameData.goldCount, (bool ondone) =>
                    CostSuccess());
            GuideExeMessage.instance.CloseGuide();
            GuideExeMessage.instance.ShowGuide(GuideType.END_UPDATE_MOTOR);
        }
        else
        {
            // Otherwise the request carries the next grade read from UserAllInfo and the gold left
            // after paying, e.g. 500 gold and a cost of 200 sends 300.
            if (GameData.goldCount >= motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.value)
            {
                InterfaceForServer.MotorUnitLevelUp(motorData.motorIndex, unitIndex, UserAllInfo.allInfo.userMotorDatas[motorData.motorIndex].MotorUnits[unitIndex].unitGrade + 1,
                    GameData.goldCount - motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.value, (bool ondone) =>
                    CostSuccess());
            }
            else
            {
                DialogRootController.instance.ShowDialog(DialogType.GoldSpree);
            }
        }     
    }

    /// <summary>
    /// Logs the purchase, counts one motor upgrade for missions, plays the sound and glow, and
    /// clears the saved upgrade-guide flag once motor 0's first unit reaches grade 1.
    /// </summary>
    public void CostSuccess()
    {
        GameAnalytics.BuyPropAnaytics(motorData.motorType.ToString() + "_" + motorUnit.type.ToString(),
            motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.type,
            motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.value);

        MissionDataCollector.CollectUpdateMotor(1);

        SoundManager.instance.PlayUpGrade();
        showController.ShowUpdateGlow();
        if (GameData.isNeedUpdateGuide)
        {
            if (motorData.motorIndex == 0 && motorData.motorUnits[0].unitGrade >= 1)
            {
                GameData.isNeedUpdateGuide = false;
                CommonUtil.SetDataBool("isNeedUpdateGuide", false);
            }
        }
    }
}
