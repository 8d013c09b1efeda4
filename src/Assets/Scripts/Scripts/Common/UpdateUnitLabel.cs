/*
 * Shows a motor unit's current value for the shown motor and, when a next grade exists, that
 * grade's value with an arrow between them. Each frame it refreshes the matched unit the same way
 * the upgrade button does, then rewrites a label only when its cached value differs. Nitrogen
 * values get a percent sign; other types show the bare number.
 */
using UnityEngine;

public class UpdateUnitLabel : MonoBehaviour {
    public MotorUnitType type;

    public UILabel beforeLabel;

    private float beforeValue;

    public UILabel afterLabel;

    private float afterValue;

    public GameObject arrow;

    public MotorShowController showController;

    private MotorData motorData;

    private MotorUnit motorUnit;

    private int showIndex = -1;
	// Use this for initialization
	void Start ()
    {
        Update();
	}
	
	// Update is called once per frame
	void Update () {

        UpdateCurrentMotor();

        // A grade inside the table shows its own entry, and a grade at or past the end shows the
        // last entry; e.g. grade 7 with 5 entries shows entry 4.
        if (motorUnit.unitGrade < motorUnit.unitGradeInfos.Length && beforeValue != motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue)
        {
            beforeValue = motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue;
            if (motorUnit.type == MotorUnitType.Nitrogen)
            {
                beforeLabel.text = beforeValue + "%";
            }
            else
            {
                beforeLabel.text = beforeValue + "";
            }
        }
        else if (motorUnit.unitGrade >= motorUnit.unitGradeInfos.Length && beforeValue != motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue)
        {
            beforeValue = motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue;
            if (motorUnit.type == MotorUnitType.Nitrogen)
            {
                beforeLabel.text = beforeValue + "%";
            }
            else
            {
                beforeLabel.text = beforeValue + "";
            }
        }

        // The next value and the arrow show only below the top grade; at Length - 1 both are
        // hidden and afterValue keeps its last cached number.
        if (motorUnit.unitGrade < motorUnit.unitGradeInfos.Length - 1)
        {
            if (!afterLabel.gameObject.activeInHierarchy)
            {
                afterLabel.gameObject.SetActive(true);
            }
            if (!arrow.activeInHierarchy)
            {
                arrow.SetActive(true);
            }
            if (afterValue != motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue)
            {
                afterValue = motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue;
                if (motorUnit.type == MotorUnitType.Nitrogen)
                {
                    afterLabel.text = afterValue + "%";
                }
                else
                {
                    afterLabel.text = afterValue + "";
                }
            }
        }
        else
        {
            if (afterLabel.gameObject.activeInHierarchy)
            {
                afterLabel.gameObject.SetActive(false);
            }
            if (arrow.activeInHierarchy)
            {
                arrow.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Runs only when the shown index has changed and keeps the last unit of the shown motor whose
    /// type matches.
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
                }
            }
        }
    }
}
