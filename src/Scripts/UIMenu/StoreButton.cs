/*
 * Opens the store's spree panel on click. Keeps its side light on except while the menu guide
 * shows, toggling it only when the state differs.
 */
using UnityEngine;

public class StoreButton : MonoBehaviour {
	public StoreBoardController storeController;
	public GameObject sideLight;
	
	void Update() {
		if (!sideLight.activeInHierarchy && !GameData.isShowMenuGuide) {
			sideLight.SetActive(true);
		} else if (sideLight.activeInHierarchy && GameData.isShowMenuGuide) {
			sideLight.SetActive(false);
		}
	}
	
	private void OnClick(){
		storeController.ShowSpree();
	}
}
