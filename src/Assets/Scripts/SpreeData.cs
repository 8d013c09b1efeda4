/*
 * Defines gift-pack contents and the component that shows and sells one pack. SpreeItem and
 * SpreeContainer arrays pair by index: each item's type, count and gift flag fill the icon, label
 * and tag in the container at the same position. CostSpree calls buyCost.Cost with this GameObject
 * and no callback, so CostInfo reports success by broadcasting "CostSuccess", which reaches
 * CostSuccess here. That method chooses the server purchase by the currently open dialog type and,
 * in the callback, closes the dialog, hands this pack to SpreeSuccessDialog and opens the
 * SpreeSuccess dialog.
 */
using UnityEngine;
[System.Serializable]
public class SpreeItem{
	/// <summary>
	/// One reward line in a pack; isHandsel marks a bonus line and shows its tag.
	/// </summary>
	public SpreeType type;
	public int count;
	public bool isHandsel;
}
[System.Serializable]
public class SpreeContainer{
	/// <summary>
	/// UI slots for one reward line, filled from the SpreeItem at the same index.
	/// </summary>
	public UISprite iconSprite;
	public UILabel countLabel;
	public GameObject handselTag;
}
public class SpreeData : MonoBehaviour {
	public CostInfo buyCost;
	public UILabel nowCountLabel;
	public int originCost;
	public UILabel originCountLabel;
	public bool isFirst;
	public bool isBig;
	public SpreeItem[] items;
	public SpreeContainer[] containers;

	/// <summary>
	/// Repeats the OnEnable refresh so labels are filled from Start as well as on each enable.
	/// </summary>
	void Start(){
		OnEnable();
	}

	void OnEnable(){
		UpdateShow(items,containers);
		UpdateLable();
	}

	/// <summary>
	/// Loops over spreeItems, so spreeContainers needs at least as many entries.
	/// </summary>
	public void UpdateShow(SpreeItem[] spreeItems,SpreeContainer[] spreeContainers){
		for(int i = 0;i < spreeItems.Length;i++){
			ShowIcon(spreeItems[i].type,spreeContainers[i].iconSprite);
			ShowCount(spreeItems[i].count,spreeContainers[i].countLabel);
			ShowHandsel(spreeItems[i].isHandsel,spreeContainers[i].handselTag);
		}
	}

	private void UpdateLable(){
		// A value of 0 is shown as a 0.1 yuan price; any other value is shown as whole yuan, e.g.
		// 6 gives 6.
		if(buyCost.value == 0){
			nowCountLabel.text = "仅需0.1元";

		}else{
			nowCountLabel.text = "仅需" + buyCost.value + "元";
		}
		originCountLabel.text = "原价" + originCost + "元，";
	}

	/// <summary>
	/// Maps each type to a sprite name; an unmatched type logs and leaves the sprite unchanged.
	/// </summary>
	public void ShowIcon(SpreeType type, UISprite iconSprite){
		switch(type){
			case SpreeType.Gold:
				iconSprite.spriteName = "Icon_More_Gold";
				break;
			case SpreeType.Diamond:
				iconSprite.spriteName = "Icon_More_Gem";
				break;	
			case SpreeType.Prop_StartSprint:
				iconSprite.spriteName = "Icon_Prop_StartSprint";
				break;
			case SpreeType.Prop_Reserve:
				iconSprite.spriteName = "Icon_Prop_Reserve_Doubled";
				break;
			case SpreeType.Prop_Shield:
				iconSprite.spriteName = "Icon_Prop_Shield";
				break;	
			case SpreeType.Prop_RevivalSprint:
				iconSprite.spriteName = "Icon_Prop_RevivalSprint";
				break;
			case SpreeType.Prop_Performance:
				iconSprite.spriteName = "Icon_Prop_Performance";
				break;	
			case SpreeType.Prop_Missile:
				iconSprite.spriteName = "Icon_Prop_Missile";
				break;	
			case SpreeType.Weapon_Bat:
				iconSprite.spriteName = "Icon_Weapon_Bat_Small";
				break;
			case SpreeType.Weapon_Chain:
				iconSprite.spriteName = "Icon_Weapon_Chain_Small";
				break;
			case SpreeType.Weapon_Cactus:
				iconSprite.spriteName = "Icon_Weapon_Cactus_Small";
				break;
			default:
				Debug.Log("Error");
				break;
		}
	}
	public void ShowCount(int count,UILabel countLabel){
			countLabel.text = "x" + count;
	}

	public void ShowHandsel(bool isHandsel, GameObject handselTag){
		handselTag.SetActive(isHandsel);
	}


	public void CostSpree(){
		// The analytics event name is built from the open dialog's type.
		GameAnalytics.EventAnaytics("Button_Click_Buy" + DialogRootController.instance.CurrentType().ToString());
		buyCost.Cost(gameObject);
	}

	/// <summary>
	/// The open dialog type decides which pack is bought; a type with no case only logs analytics.
	/// spreeData is set before ShowDialog so the success dialog can read this pack.
	/// </summary>
	public void CostSuccess(){
		GameAnalytics.BuyPropAnaytics(DialogRootController.instance.CurrentType().ToString(),buyCost.type,buyCost.value);
		switch(DialogRootController.instance.CurrentType()){
		case DialogType.BlessSpree:
		 InterfaceForServer.BuyBlessSpree( delegate( bool  ondone ) {
			DialogRootController.instance.CloseDialog();
				 SpreeSuccessDialog.spreeData = this;
				 SoundManager.instance.PlayBuySuccess();
				DialogRootController.instance.ShowDialog(DialogType.SpreeSuccess);
			});
			break;
		case DialogType.BigSpree:
		 	InterfaceForServer.BuyBigSpree( delegate( bool  ondone ) {
				DialogRootController.instance.CloseDialog();
				SpreeSuccessDialog.spreeData = this;
				 SoundManager.instance.PlayBuySuccess();
				DialogRootController.instance.ShowDialog(DialogType.SpreeSuccess);
			});
			break;
		case DialogType.ValueSpree:
		 	InterfaceForServer.BuyValueSpree( delegate( bool  ondone ) {
				DialogRootController.instance.CloseDialog();
				 SpreeSuccessDialog.spreeData = this;
				 SoundManager.instance.PlayBuySuccess();
				DialogRootController.instance.ShowDialog(DialogType.SpreeSuccess);
			});
			break;
		case DialogType.MissileSpree:
		 	InterfaceForServer.BuyMissileSpree( delegate( bool  ondone ) {
				DialogRootController.instance.CloseDialog();
				 SpreeSuccessDialog.spreeData = this;
				 SoundManager.instance.PlayBuySuccess();
				DialogRootController.instance.ShowDialog(DialogType.SpreeSuccess);
			});
			break;
		case DialogType.GoldSpree:
		 	InterfaceForServer.BuyGoldSpree( delegate( bool  ondone ) {
				DialogRootController.instance.CloseDialog();
				 SpreeSuccessDialog.spreeData = this;
				 SoundManager.instance.PlayBuySuccess();
				DialogRootController.instance.ShowDialog(DialogType.SpreeSuccess);
			});
			break;
		case DialogType.WeaponSpree:
		 	InterfaceForServer.BuyWeaponSpree( delegate( bool  ondone ) {
				DialogRootController.instance.CloseDialog();
				 SpreeSuccessDialog.spreeData = this;
				 SoundManager.instance.PlayBuySuccess();
				DialogRootController.instance.ShowDialog(DialogType.SpreeSuccess);
			});
			break;
		case DialogType.FirstSpree:
		 	InterfaceForServer.BuyFirstSpree( delegate( bool  ondone ) {
				DialogRootController.instance.CloseDialog();
				 SpreeSuccessDialog.spreeData = this;
				 SoundManager.instance.PlayBuySuccess();
				DialogRootController.instance.ShowDialog(DialogType.SpreeSuccess);
			});
			break;
		}
	}
}
