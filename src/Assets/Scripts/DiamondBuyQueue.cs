/*
 * Holds at most one pending diamond purchase (motor, missile, cactus weapon, season or gold
 * exchange) so it can be resumed later. Every Add method first clears the queue with RemoveAll,
 * then sets exactly one flag, the needed diamond count and the component that performs that
 * purchase. ExecuteNext, once diamonds cover the need, fills the confirm labels, moves to the
 * right screen and opens the Confirm dialog; DoDiamondBuy then calls the stored component's own
 * buy method and clears the queue. Init must run to set the static instance that other code
 * reaches.
 */
using UnityEngine;

public class DiamondBuyQueue : MonoBehaviour {
	public static DiamondBuyQueue instance;
	public MotorShowController motorController;
	public SeasonShowController seasonController;

	public StoreBoardController storeController;

	public UILabel countLabel;
	public UILabel infoLabel;
	
	private BuyMotorButton buyMotor;
	private WeaponSelectController buyWeapon;
	private UnLockSeasonButton buySeason;
	private PropShowController buyProp;
	private BuyGoldButton buyGold;

	/// <summary>
	/// At most one flag is true at a time, because each Add method sets one and clears the rest,
	/// and RemoveAll clears all.
	/// </summary>
	private bool isBuyMotor;
	private bool isBuyMissile;
	private bool isBuyCactus;
	private bool isBuySeason;
	private bool isBuyGold;

	/// <summary>
	/// Zero means nothing is queued; ExecuteNext does nothing while it is zero.
	/// </summary>
	private int needDiamondCount;
	// Use this for initialization
	void Start () {
		
	}
	
	public void Init(){
		instance = this;
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void AddBuyMotor(int needCount,BuyMotorButton buyMotor){
		RemoveAll();
		isBuyMotor = true;
		isBuyMissile = false;
		isBuyCactus = false;
		isBuySeason = false;
		isBuyGold = false;

		needDiamondCount = needCount;
		this.buyMotor = buyMotor;
	}
	
	public void AddBuyMissile(int needCount,PropShowController buyProp){
		RemoveAll();
		
		
		isBuyMotor = false;
		isBuyMissile = true;
		isBuyCactus = false;
		isBuySeason = false;
		isBuyGold = false;
		needDiamondCount = needCount;
		this.buyProp = buyProp;
	}
	
	public void AddBuyCactus(int needCount,WeaponSelectController buyWeapon){
		RemoveAll();
		
		
		isBuyMotor = false;
		isBuyMissile = false;
		isBuyCactus = true;
		isBuySeason = false;
		isBuyGold = false;
		needDiamondCount = needCount;
		this.buyWeapon = buyWeapon;
	}

	public void AddBuySeason(int needCount,UnLockSeasonButton buySeason){
		RemoveAll();
		isBuyMotor = false;
		isBuyMissile = false;
		isBuyCactus = false;
		isBuySeason = true;
		isBuyGold = false;
		needDiamondCount = needCount;
		this.buySeason = buySeason;
	}

	public void AddBuyGold(int needCount,BuyGoldButton buyGold){
		RemoveAll();
		isBuyMotor = false;
		isBuyMissile = false;
		isBuyCactus = false;
		isBuySeason = false;
		isBuyGold = true;
		needDiamondCount = needCount;
		this.buyGold = buyGold;
	}
	public void RemoveAll(){
		isBuyMotor = false;
		isBuyMissile = false;
		isBuyCactus = false;
		isBuySeason = false;
		isBuyGold = false;
		buyMotor = null;
		buyProp = null;
		buySeason = null;
		buyWeapon = null;
		buyGold = null;
		needDiamondCount = 0;
	}
	
	/// <summary>
	/// Stays idle until the balance reaches the need, e.g. a need of 30 with 25 diamonds does
	/// nothing. The queue is not cleared here, so a later DoDiamondBuy still knows what to buy.
	/// </summary>
	public void ExecuteNext(){
		if(needDiamondCount > 0 && GameData.diamondCount >= needDiamondCount){
			countLabel.text = needDiamondCount + "";
			if(isBuyMotor){
				infoLabel.text = "购买赛车“" +  motorController.SelectedMotor().motorName + "”？";
				GameData.isFromMotorView = true;
				MenuRootController.instance.BackMenu();
				// The motor name and lock state come from motorController's current selection, not
				// from the stored buyMotor; the confirm dialog opens only while that motor is
				// still locked.
				if(motorController.SelectedMotor().isLock){
					DialogRootController.instance.ShowDialog(DialogType.Confirm);
				}
			}else if(isBuyMissile){
				infoLabel.text = "购买道具“导弹”？";
				MenuRootController.instance.BackMenu();
				DialogRootController.instance.ShowDialog(DialogType.Confirm);
			}else if(isBuyCactus){
				infoLabel.text = "购买武器“仙人掌”？";
				MenuRootController.instance.BackMenu();
				DialogRootController.instance.ShowDialog(DialogType.Confirm);
			}else if(isBuySeason){
				infoLabel.text = "解锁赛季“" + seasonController.SelectedSeason().seasonName + "”？";
				MenuRootController.instance.BackMenu();
				DialogRootController.instance.ShowDialog(DialogType.Confirm);
			}else if(isBuyGold){
				// Shown gold = paid diamonds × DiamondToGold + bonus value, e.g. 5 × 40 + 20 = 220
				// gold.
				infoLabel.text = "兑换" + (buyGold.payCost.value * CostInfo.DiamondToGold + buyGold.handselCost.value) + "金币？";
				// Gold exchange goes to the store's gold page instead of backing out of the menu.
				storeController.ShowGold();
				DialogRootController.instance.ShowDialog(DialogType.Confirm);
			}
		}
	}

	/// <summary>
	/// The stored component performs the real spend; clearing afterwards makes a second call do
	/// nothing.
	/// </summary>
	public void DoDiamondBuy(){
		if(isBuyMotor){
			if(buyMotor != null)
				buyMotor.BuyMotor();
		}else if(isBuyMissile){
			if(buyProp != null)
				buyProp.BuyProp();
		}else if(isBuyCactus){
			if(buyWeapon != null)
				buyWeapon.BuySelectedWeapon();
		}else if(isBuySeason){
			if(buySeason != null)
				buySeason.UnLockSeason();
		}else if(isBuyGold){
			if(buyGold != null)
				buyGold.BuyGold();
		}

		RemoveAll();
	}
}
