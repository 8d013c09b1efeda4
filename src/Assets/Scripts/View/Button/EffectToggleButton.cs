/*
 * The toggle shows effects as on while they are not paused; a click flips and saves
 * isEffectPaused.
 */
using UnityEngine;

public class EffectToggleButton : MonoBehaviour {

	public UIToggle toggle;
	
	void Update () {
		toggle.value = !GameData.isEffectPaused;
	}
	
	void OnClick() {
		GameData.isEffectPaused = GameData.isEffectPaused?false : true;
		CommonUtil.SetDataBool ("isEffectPaused", GameData.isEffectPaused);
	}
}
