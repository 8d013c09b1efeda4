/*
 * Disables the back button and shows the main icon while on the main menu, and does the reverse
 * elsewhere. Update acts only when the state mismatches.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {

	public MenuRootController rootController;
	public MotorShowController motorController;
	
	public GameObject mainIcon;
	
	private UIButton uiButton;
	
	void Start () {
		uiButton = GetComponent<UIButton>();
		Update ();
	}
	
	void Update () {
		if(rootController.currentType () == MenuType.MAIN_MENU && uiButton.isEnabled) {
			uiButton.isEnabled = false;
			mainIcon.SetActive(true);
		} else if (rootController.currentType () != MenuType.MAIN_MENU && !uiButton.isEnabled) {
			uiButton.isEnabled = true;
			mainIcon.SetActive(false);
		}
	}
	
	//返回键
	public void OnClick () {
		rootController.BackMenu ();

		// After going back, a locked selected motor cannot stay on the PROP menu, so the menu
		// moves on to LEVEL instead.
		if(motorController.SelectedMotor ().isLock && rootController.currentType () == MenuType.PROP) {
			rootController.ChangeCurrentType (MenuType.LEVEL);
		}
		
		if(rootController.currentType () == MenuType.MAIN_MENU){
			// Reaching the main menu clears isLoadComp, which CompetitionButton sets when it opens
			// the competition summary.
			GameData.isLoadComp = false;
		}
	}
}
