/*
 * Shows the icon of the weapon at GameData.weaponShowIndex and opens the weapon menu on click.
 * When the menu guide is running, it advances the guide to the weapon selection step.
 */
using UnityEngine;

public class WeaponButton : MonoBehaviour {
	
	public MenuRootController rootController;
	public UISprite iconUI;
	public WeaponSelectController selectController;
	
	private int weaponIndex= -1;

	void Start () {
		Update();
	}
	void OnEnable(){
		Update();
	}
	
	void Update () {
		// When the shown weapon is used up (count at or below zero and not permanent), asks the
		// select controller to update its selection. This repeats each frame while that state
		// holds.
		if(weaponIndex == GameData.weaponShowIndex){
			if(GameData.weaponDatas[GameData.weaponShowIndex].weaponCount<=0 && !GameData.weaponDatas[GameData.weaponShowIndex].isForever){
				selectController.UpdateSelectedWeapon();
			}
		}
		
		// The icon changes only when the show index changes. The index picks from
		// selectController.weapons, while the check above reads GameData.weaponDatas.
		if(weaponIndex!=GameData.weaponShowIndex){
			weaponIndex = GameData.weaponShowIndex;
			
			switch(selectController.weapons[weaponIndex].type){
				case WeaponType.Boots:
					iconUI.spriteName="Icon_Weapon_Boots_Small";
					break;
				case WeaponType.Bat:
					iconUI.spriteName="Icon_Weapon_Bat_Small";
					break;
				case WeaponType.Chain:
					iconUI.spriteName="Icon_Weapon_Chain_Small";
					break;
				case WeaponType.Cactus:
					iconUI.spriteName="Icon_Weapon_Cactus_Small";
					break;
				default:
					break;
			}
		}
	}
	
	public void OnClick(){
		
		rootController.ShowMenu(MenuType.WEAPON);
		if(GameData.isShowMenuGuide){
			GuideExeMessage.instance.CloseGuide();
			GuideExeMessage.instance.ShowGuide(GuideType.START_SELECT_WEAPON);
			
		}
		
	}
}
