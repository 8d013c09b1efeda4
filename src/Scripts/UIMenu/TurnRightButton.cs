/*
 * Mirrors the left button for right turns: a press starts the turn and closes any guide, while
 * release or disable ends it.
 */
using UnityEngine;

public class TurnRightButton : MonoBehaviour {
	
	private void OnDisable(){
		PlayExeMessage.instance.EndTurnRight();
	}

	public void OnPress(bool isPressed){
		if(isPressed){
			if(GameData.isInGuideScene){
				GuideExeMessage.instance.CloseGuide();
			}
			PlayExeMessage.instance.StartTurnRight();
		}else{
			PlayExeMessage.instance.EndTurnRight();
		}
		
	}
}
