/*
 * Clicking uses the speed boost, closing the guide first in the guide scene. Disabling the button
 * ends the boost.
 */
using UnityEngine;

public class NitrogenButton : MonoBehaviour {
	
	void OnDisable () {
        PlayExeMessage.instance.EndSpeedMotor();
	}

	public void OnClick () {
        if (GameData.isInGuideScene) {
            GuideExeMessage.instance.CloseGuide();
        }
        PlayExeMessage.instance.UseSpeedMotor();
	}
}
