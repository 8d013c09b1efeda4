/*
 * Mirrors GameData.isAutoAttack on the toggle every frame; a click flips the flag and saves it,
 * except in the guide scene.
 */
using UnityEngine;

public class AutoAttackToggleButton : MonoBehaviour {

	public UIToggle toggle;
	
	void Update () {
		toggle.value = GameData.isAutoAttack;
	}
	
	void OnClick() {
		if(GameData.isInGuideScene) {
			return;
		}
		
		GameData.isAutoAttack = GameData.isAutoAttack?false : true;
		CommonUtil.SetDataBool ("isAutoAttack", GameData.isAutoAttack);
	}
}
