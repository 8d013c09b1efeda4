/*
 * Hides the tip tag once GameData.isUpdateTipSee is false and never shows it again itself. A click
 * asks the server to clear that flag if it is still set.
 */
using UnityEngine;

public class UpdateTipNoSeeButton : MonoBehaviour {
	
	public GameObject tipTag;
	
	void Start () {
		Update();
	}
	void OnEnable(){
		Update();
	}
	
	void Update () {
		if(!GameData.isUpdateTipSee){
			if(tipTag.activeSelf){
				tipTag.SetActive(false);
			}
		}
	}
	public void OnClick(){
		if(GameData.isUpdateTipSee){
			InterfaceForServer.UpdateTipseeChange(false,null);
		}
	}
}
