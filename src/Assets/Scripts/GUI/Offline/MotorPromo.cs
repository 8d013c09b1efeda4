/*
 * Opens the motor promotion dialog from several entry points. Each one selects a motor in the
 * MotorShowController, sets the static MotorPromoDialog.motorData and shows DialogType.MotorPromo.
 * OnEnable chooses whether to offer the promo based on the first-enable state and the GameData
 * guide and first-start flags. ClosePromo goes back to the store view only after ShowPromoNow,
 * tracked through isNow.
 */
using UnityEngine;

public class MotorPromo : MonoBehaviour {
	
	/// <summary>
	/// Set only by Init, so it stays null until other code calls Init.
	/// </summary>
	public static MotorPromo instance;
	
	public MotorShowController motorController;
	public StoreBoardController storeController;
	public BuyMotorButton buyMotor;
	
	private bool isNow = false;
	
	private bool isFirstTimeEnable = true;
	private bool isFirstTimeIn = true;

	// Use this for initialization
	public void Init () {
		instance = this;
	}
	
	void OnEnable(){
        GameData.isTryToBuyMotor = false;
		// The first enable only clears isFirstTimeEnable. The promo is offered on a later enable,
		// at most once per instance, and never during the menu guide or first start. During the
		// guide the first motor is selected instead.
		if(!isFirstTimeEnable && isFirstTimeIn && !GameData.isShowMenuGuide &&!GameData.isFirstTimeStart)
		{
			isFirstTimeIn = false;
            this.ShowPromo(1.0f);
			
		}else if(GameData.isShowMenuGuide)
		{
			this.motorController.ShowByRealIndex(0);
		}else if(GameData.isFromMotorView)
		{
			GameData.isFromMotorView = false;
		}
		
		if(isFirstTimeEnable)
		{
			isFirstTimeEnable = false;
		}
	}
	
	public void ShowPromo(float random)
	{
		// OnEnable passes 1.0, which picks index 6 and passes the 0.6 check, so the dialog shows
		// whenever motor 6 is locked. A value of 0.55 picks 5 but fails the 0.6 check.
		GameData.motorHandselIndex = (random < 0.5f)?5:6;
		if(GameData.motorHandselIndex != -1 &&
           GameData.motorDatas[GameData.motorHandselIndex].isLock && random >= 0.6f)
		{
			MenuRootController.instance.ShowMenu(MenuType.GARAGE);
			// The garage shows the motor from getRandomPromoMotor, while the dialog's data comes
			// from motorHandselIndex.
			this.motorController.ShowByRealIndex(this.storeController.getRandomPromoMotor());
			MotorPromoDialog.motorData = this.motorController.GetMotorDataByRealIndex(GameData.motorHandselIndex);
			DialogRootController.instance.ShowDialog(DialogType.MotorPromo);
		}
	}
	
	public void ShowPromoNow(int index)
	{
		MenuRootController.instance.ShowMenu(MenuType.GARAGE);
		this.motorController.ShowByRealIndex(index);
		MotorPromoDialog.motorData = this.motorController.GetMotorDataByRealIndex(index);
		DialogRootController.instance.ShowDialog(DialogType.MotorPromo);
		// Tells ClosePromo to return to the store's motor view.
		isNow = true;
	}

	public void ShowPromoWithoutStore(int index)
    {
        // Negative indices and motors that are already unlocked return early, and this path never
        // switches the menu.
        if (index < 0)
        {
            return;
        }
        if (!GameData.motorDatas[index].isLock)
        {
            return;
        }
        this.motorController.ShowByRealIndex(index);
        MotorPromoDialog.motorData = this.motorController.GetMotorDataByRealIndex(index);
        DialogRootController.instance.ShowDialog(DialogType.MotorPromo);
    }
	
	public void ShowPromoAfterFail(int index)
	{
		// The index parameter only picks the motor shown in the garage. The lock check and the
		// dialog data use motorHandselIndex.
		if(GameData.motorHandselIndex != -1 && GameData.motorDatas[GameData.motorHandselIndex].isLock){
			MenuRootController.instance.ShowMenu(MenuType.GARAGE);
			this.motorController.ShowByRealIndex(index);
			MotorPromoDialog.motorData = this.motorController.GetMotorDataByRealIndex(GameData.motorHandselIndex);
			DialogRootController.instance.ShowDialog(DialogType.MotorPromo);
		}
	}

	public void ClosePromo(){
		if(this.isNow){
			isNow = false;
			storeController.ShowMotor();
		}
		GameData.isMotorPromo = false;
        DialogRootController.instance.CloseDialog();
	}
	
	public void ToBuyMotor(){
		this.buyMotor.BuyPromoMotor();
	}
}
