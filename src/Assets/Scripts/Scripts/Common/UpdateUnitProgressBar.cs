/*
 * Lights one progress pip per grade for one motor unit type on the shown motor. Update refreshes
 * the matched unit when the shown index changes, and redraws the pips only when the grade differs
 * from the cached one.
 */
using UnityEngine;

public class UpdateUnitProgressBar : MonoBehaviour {
    public MotorUnitType type;

    public GameObject[] progressIns;

    public MotorShowController showController;

    private MotorData motorData;

    private MotorUnit motorUnit;

    private int showIndex = -1;

    /// <summary>
    /// -1 forces the first frame to draw the pips.
    /// </summary>
    private int grade = -1;

	// Use this for initialization
	void Start ()
    {
        Update();
	}
	
	// Update is called once per frame
	void Update () {
        UpdateCurrentMotor();
	    if (grade != motorUnit.unitGrade)
        {
            grade = motorUnit.unitGrade;
            ShowGrade(grade);
        }
	}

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

    private void ShowGrade(int grade)
    {
        for (int i = 0; i < progressIns.Length; i++)
        {
            // Pips with an index below the grade are on; e.g. grade 2 with 5 pips turns on 0 and 1
            // and turns off 2 to 4, and a grade above the pip count turns all of them on.
            if (i < grade)
            {
                progressIns[i].SetActive(true);
            }
            else
            {
                progressIns[i].SetActive(false);
            }
        }
    }
}
