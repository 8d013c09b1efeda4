/*
 * Drives the start/next button across several menus. Each frame it reads the current menu type and
 * enables or disables the button and its side light. A click advances to the next menu in the
 * flow; from the prop menu it instead writes the chosen motor, weapon and level into GameData and
 * begins loading. Locked levels and locked motors disable the button. The cached indices stop
 * level and motor data from being reloaded every frame, and their initial -1 forces a load on the
 * first check for any non-negative index.
 */
using UnityEngine;

public class StartButton : MonoBehaviour {

	public MenuRootController rootController;
	public MotorShowController motorController;
	public SeasonShowController seasonController;
	public WeaponSelectController weaponController;
	public UIButton uiButton;
	
	public GameObject sideLight;
	
	private MotorData motorData;
	private LevelData levelData;
	private int showIndex = -1;
	private int seasionIndex = -1;
	private int levelIndex = -1;
	
	/// <summary>
	/// Start and OnEnable call Update directly so the button state is set before the first frame
	/// instead of one frame late.
	/// </summary>
	void Start(){
		Update();
	}
	void OnEnable(){
		Update();
	}
	void Update(){
		// In the main menu the button is always clickable. The light shows only while the menu
		// guide is not showing, and SetActive is called only when the state differs.
		if(rootController.currentType()==MenuType.MAIN){
			if(!uiButton.isEnabled){
				uiButton.isEnabled=true;
			}
			if (!sideLight.activeInHierarchy && !GameData.isShowMenuGuide) {
				sideLight.SetActive(true);
			} else if(sideLight.activeInHierarchy && GameData.isShowMenuGuide){
				sideLight.SetActive(false);
			}
		}else if(rootController.currentType()==MenuType.LEVEL_INFO){
			UpdateLevelData();
			if(levelData.isLock){
				if(uiButton.isEnabled){
					uiButton.isEnabled=false;
				}
				if(sideLight.activeInHierarchy){
					sideLight.SetActive(false);
				}
			}else{
				if(!uiButton.isEnabled){
					uiButton.isEnabled=true;
				}
				if(!sideLight.activeInHierarchy){
					sideLight.SetActive(true);
				}
			}
		}else if(rootController.currentType()==MenuType.START_LOAD){
			if(uiButton.isEnabled){
				uiButton.isEnabled=false;
			}
			if(sideLight.activeInHierarchy){
				sideLight.SetActive(false);
			}
		}else{
			UpdateCurrentMotor();
			if(motorData.isLock){
				if(uiButton.isEnabled){
					uiButton.isEnabled=false;
				}
				if(sideLight.activeInHierarchy){
					sideLight.SetActive(false);
				}
			}else{
				if(!uiButton.isEnabled){
					uiButton.isEnabled=true;
				}
				if (!sideLight.activeInHierarchy && !GameData.isShowMenuGuide) {
					sideLight.SetActive(true);
				} else if (sideLight.activeInHierarchy && GameData.isShowMenuGuide) {
					sideLight.SetActive(false);
				}
			}
		}
		
	}
	/// <summary>
	/// Reloads motor data only when the motor controller's show index changes.
	/// </summary>
	private void UpdateCurrentMotor(){
		if(showIndex!=motorController.showIndex){
			showIndex = motorController.showIndex;
			motorData=motorController.GetMotorData(showIndex);
		}
	}
	/// <summary>
	/// Reloads when either the level or season index changes. In competition mode the level comes
	/// from the competition controller's current competition instead of the season selection,
	/// though the change check still watches the season controller's indices.
	/// </summary>
	private void UpdateLevelData(){
		if(levelIndex!=seasonController.levelIndex || seasionIndex!=seasonController.seasonIndex){
			levelIndex = seasonController.levelIndex;
			seasionIndex = seasonController.seasonIndex;

			if(GameData.isLoadComp){
				levelData=CompetitionController.instance.SelectCompLevelData(CompetitionController.instance.CompIndex);
			}else{
				levelData = seasonController.SelectedLevel();
			}
		}
	}
	
	private void OnClick(){

		// The next menu depends on whether the root controller already contains the other menu
		// type, so garage and level info can be visited in either order before PROP.
		switch (rootController.currentType()){
			case MenuType.MAIN:
				rootController.ShowMenu(MenuType.LEVEL);
				// Starting from the main menu clears competition mode, so later steps take the
				// season path.
				GameData.isLoadComp=false;
				break;
			// Competition mode goes straight to PROP. Otherwise it goes to PROP only if level info
			// is present; if not, it opens the level menu first.
			case MenuType.GARAGE:
			case MenuType.MOTOR_UPDATE:
				if(GameData.isLoadComp){
					rootController.ShowMenu(MenuType.PROP);
				}else {
					if (rootController.ContainMenuType(MenuType.LEVEL_INFO)) {
						 rootController.ShowMenu(MenuType.PROP);
					} else {
						 rootController.ShowMenu(MenuType.LEVEL);
					}
				}
				break;
			// From level info, go to PROP if a garage menu is present, otherwise open the garage.
			case MenuType.LEVEL_INFO:
				if (rootController.ContainMenuType(MenuType.GARAGE)) { 
					rootController.ShowMenu(MenuType.PROP);
				} else {
					rootController.ShowMenu(MenuType.GARAGE);
				}
				break;
			case MenuType.COMPETITIONSELECTMOTOR:
				GameData.isLoadComp = true;
				rootController.ShowMenu(MenuType.PROP);
				break;
			// Final step: leave the guide scene, copy the selected motor, weapon and level into
			// GameData, then switch to START_LOAD, where Update disables this button.
			case MenuType.PROP:
				GameData.isInGuideScene = false;
				GameData.selectedMotor = motorController.SelectedMotor();
				GameData.selectedWeapon = weaponController.SelectedWeapon();
				if(GameData.isLoadComp){
					GameData.selectedLevel = CompetitionController.instance.SelectCompLevelData(CompetitionController.instance.CompIndex);
				}else{
					GameData.selectedLevel = seasonController.SelectedLevel();
				}
				 
				rootController.ShowMenu(MenuType.START_LOAD);
				break;

		}
		
	}
}
