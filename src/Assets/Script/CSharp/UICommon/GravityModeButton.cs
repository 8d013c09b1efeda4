/*
 * Switches play to button mode, saves isButtonMode and clears both turn flags. It counts clicks in
 * the saved clickModeButtonTimes, and from the second click on, including later runs through
 * Start, the tips object is hidden.
 */
using UnityEngine;

public class GravityModeButton : MonoBehaviour {

    public GameObject tips;

    void Start() {
        if (GameData.clickModeButtonTimes >= 2) {
            tips.SetActive(false);
        }
    }

    public void OnClick() {
        MenuRootController.instance.ChangeCurrentType(MenuType.BUTTON_PLAY);
        GameData.isButtonMode = true;
        CommonUtil.SetDataBool("isButtonMode", GameData.isButtonMode);
        GameData.isTurnLeft = false;
        GameData.isTurnRight = false;
        GameData.clickModeButtonTimes += 1;
        CommonUtil.SetDataInt("clickModeButtonTimes", GameData.clickModeButtonTimes);
        if (GameData.clickModeButtonTimes >= 2) {
            tips.SetActive(false);
        }
    }
}
