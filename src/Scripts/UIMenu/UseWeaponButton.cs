/*
 * Shows the small icon for the selected weapon and fires the weapon on click. In the guide scene
 * it closes the guide first and delays the fire by one frame through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class UseWeaponButton : MonoBehaviour {
	
	public UISprite iconUI;
	
	void Start () {
		UpdateIcon();
	}
	void OnEnable(){
		UpdateIcon();
	}
	private void UpdateIcon(){
		// The icon is set only once play has started and a weapon is selected; other types keep
		// the current sprite.
		if(!GameData.isStartToPlay)return;
		if(GameData.selectedWeapon==null)return;
		switch(GameData.selectedWeapon.type){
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
	
	public void OnClick(){
		if(GameData.isInGuideScene){
			GuideExeMessage.instance.CloseGuide();
			StartCoroutine(UseWeapon());
		}else{
			PlayExeMessage.instance.UseWeapon();
		}
		
	}
	
	IEnumerator UseWeapon()
	{
		// Waits one frame after the guide closes before firing.
		yield return 0;

		PlayExeMessage.instance.UseWeapon();
	}
}
