/*
 * Enables the lottery entry button depending on the open menu. It is always enabled in
 * MenuType.NONE. In the garage or competition motor select, it is enabled only when the shown
 * motor is locked with a Lottery unlock cost. In any other menu the enabled state is left
 * unchanged. Clicking opens the lottery menu.
 */
using UnityEngine;

public class LotteryButton :MonoBehaviour {
    public MenuRootController rootController;
    public MotorShowController motorController;
    public UIButton uiButton;
    
		// Use this for initialization
	void Start () {
		Update();
	}
    

    void OnEnable()
    {
        Update();
    }

    private MotorData motorData;
    /// <summary>
    /// Starting at -1 makes the first UpdateCurrentMotor call fetch MotorData from the controller.
    /// </summary>
    private int motorIndex = -1; 

	// Update is called once per frame
	void Update () {
        if (rootController.currentType() == MenuType.NONE)
        {
            if (!uiButton.isEnabled)
            {
                uiButton.isEnabled = true;
            }
        }
        else if (rootController.currentType() == MenuType.GARAGE || rootController.currentType() == MenuType.COMPETITIONSELECTMOTOR)
        {
            UpdateCurrentMotor();
            if (motorData.isLock && motorData.unLockCost.type == CostType.Lottery)
            {
                if (!uiButton.isEnabled)
                {
                    uiButton.isEnabled = true;
                }
            }
            else if(uiButton.isEnabled)
            {
                uiButton.isEnabled = false;
            }
            
        }
	}

    void UpdateCurrentMotor()
    {
        if (motorIndex != motorController.showIndex)
        {
            motorIndex = motorController.showIndex;
            motorData = motorController.GetMotorData(motorIndex);
        }
    }

    void OnClick()
    {
        rootController.ShowMenu(MenuType.LOTTERY);
    }
}
