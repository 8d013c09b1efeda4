/*
 * Opens the store menu with one of four tabs selected and, on enable, shows a big-spree dialog
 * plus a promo for a randomly chosen locked motor. The showPromoOnEnable flag, cleared on disable
 * and set again by ShowStore, decides whether enabling shows the promos. Init must run first to
 * set the static instance.
 */
using UnityEngine;

public class StoreBoardController : MonoBehaviour
{
    public static StoreBoardController instance;
    public MenuRootController rootController;
    public UIToggle[] toggles;

    /// <summary>
    /// Starts true, so the first enable shows the promos.
    /// </summary>
    private bool showPromoOnEnable = true;

	// Use this for initialization
    public void Init()
    {
        instance = this;
	}

    private void OnEnable()
    {
        if (showPromoOnEnable)
        {
            showBigSpreeAndMotorPromo();
        }
    }

    private void OnDisable()
    {
        showPromoOnEnable = false;
    }

    private void ShowStore()
    {
        showPromoOnEnable = true;
        rootController.ShowMenu(MenuType.STORE);
    }

    public void ShowGold()
    {
        ShowStore();
        // Needs at least four toggles: these methods treat index 0 as diamond, 1 as gold, 2 as
        // spree and 3 as motor.
        toggles[0].value = false;
        toggles[1].value = true;
        toggles[2].value = false;
        toggles[3].value = false;
    }

    public void ShowDiamond()
    {
        ShowStore();
        toggles[0].value = true;
        toggles[1].value = false;
        toggles[2].value = false;
        toggles[3].value = false;
    }

    public void ShowSpree()
    {
        ShowStore();
        toggles[0].value = false;
        toggles[1].value = false;
        toggles[2].value = true;
        toggles[3].value = false;
    }

    public void ShowMotor()
    {
        ShowStore();
        toggles[0].value = false;
        toggles[1].value = false;
        toggles[2].value = false;
        toggles[3].value = true;
    }

    public int getRandomPromoMotor()
    {
        int[] showMotors = { 5, 6, 7, 9, 10 };
        // This check ensures the retry loop below ends, since at least one candidate is locked.
        if (checkHasLockedMotorOrNot(showMotors))
        {
            int i;
            do
            {
                // Integer Random.Range excludes the upper bound, so it draws from all five
                // entries; if only motor 7 is locked, draws repeat until index 2 comes up.
                i = showMotors[Random.Range(0, showMotors.Length)];
            }
            while (!GameData.motorDatas[i].isLock);
            return i;
        }
        else
        {
            // Returned when all five candidates are unlocked.
            return -1;
        }
    }

    private bool checkHasLockedMotorOrNot(int[] motors)
    {
        for (int i = 0; i < motors.Length; i++)
        {
            if (GameData.motorDatas[motors[i]].isLock)
            {
                return true;
            }
        }
        return false;
    }

    public void showBigSpreeAndMotorPromo()
    {
        DialogRootController.instance.ShowDialog(DialogType.BigSpree);
        MotorPromo.instance.ShowPromoWithoutStore(getRandomPromoMotor());
    }

    public void ShowMotorPromoWithoutStore()
    {
        MotorPromo.instance.ShowPromoWithoutStore(getRandomPromoMotor());
    }
}
