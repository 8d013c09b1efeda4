/*
 * Forwards a click to PlayExeMessage.BackLevel.
 */
using UnityEngine;

public class BackMainButton : MonoBehaviour {
	
	public void OnClick () {
		PlayExeMessage.instance.BackLevel ();
	}
}
