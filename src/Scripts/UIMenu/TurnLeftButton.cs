/*
 * Press starts a left turn and release ends it; pressing also closes the guide in the guide scene.
 * Disabling the button ends the turn so it is not left held.
 */
using UnityEngine;

public class TurnLeftButton : MonoBehaviour {
	 
	private void OnDisable(){
		PlayExeMessage.instance.EndTurnLeft();
	}

	public void OnPress(bool isPressed){
		if(isPressed){
			if(GameData.isInGuideScene){
				GuideExeMessage.instance.CloseGuide();
			}
			PlayExeMessage.instance.StartTurnLeft();
		}else{
			PlayExeMessage.instance.EndTurnLeft();
		}
		
	}
}
