/*
 * Opens the garage menu through the assigned root controller on click.
 */
using UnityEngine;

public class GarageButton : MonoBehaviour {
	
    public MenuRootController rootController;

	void OnClick(){
		rootController.ShowMenu(MenuType.GARAGE);
	}
}
