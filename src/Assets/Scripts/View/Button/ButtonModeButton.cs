/*
 * Switches to the PLAY menu with button mode turned off and saves that choice. It also counts and
 * saves clicks, so the tip stays hidden from the second click on, including in Start.
 */
using UnityEngine;

public class ButtonModeButton : MonoBehaviour {
	
	public GameObject tips;
	
	void Start () {
		//点击2次后,不出现提示.
		if(GameData.clickModeButtonTimes >= 2) {
			tips.SetActive (false);
		}
	}
	
	public void OnClick () {
		MenuRootController.instance.ChangeCurrentType (MenuType.PLAY);
		GameData.isButtonMode = false;
		CommonUtil.SetDataBool ("isButtonMode", GameData.isButtonMode);
		
		GameData.clickModeButtonTimes ++;
		CommonUtil.SetDataInt ("clickModeButtonTimes", GameData.clickModeButtonTimes);
		
		//点击2次后,不出现提示.
		if(GameData.clickModeButtonTimes >= 2) {
			tips.SetActive (false);
		}
	}
}
