/*
 * Runs the weapon shop: it tracks the selected weapon, handles buying with gold or diamonds, and
 * grants weapons from bonuses. SelectByIndex marks one WeaponData as selected and saves the index
 * to GameData and storage. Purchases go through InterfaceForServer and end in CostSuccess, which
 * logs the buy, plays a sound and selects the bought weapon. buyIndex carries the weapon from
 * BuyWeapon to that callback. Init must run to set the static instance.
 */
using Umeng;

using UnityEngine;

/// <summary>
/// 武器销售界面
/// </summary>
public class WeaponSelectController : MonoBehaviour
{
    public WeaponData[] weapons;

    public LotteryBoardController lotteryController;

    public int selectedIndex;

    private int buyIndex;

    /// <summary>
    /// Set only in Init, not in Start, so it stays null until Init is called.
    /// </summary>
    public static WeaponSelectController instance;

    // Use this for initialization
    private void Start()
    {
    }

    public void Init()
    {
        instance = this;
        SelectByIndex(GameData.weaponShowIndex);
    }

    private void OnEnable()
    {
        SelectByIndex(GameData.weaponShowIndex);
    }
    
    /// <summary>
    /// 增加指定类型武器的数量
    /// </summary>
    public void AddWeaponUseCount(WeaponType type, int count)
    {
        // Every weapon of the given type gets the count added through the server, with no
        // callback.
        for (int i = 0; i < weapons.Length; i++)
        {
            if (weapons[i].type == type)
            {
                GameAnalytics.PropBonusAnaytics("Weapon_" + type.ToString(), count, weapons[i].buyCost.type,
                    weapons[i].buyCost.value, Umeng.GA.BonusSource.Spree);
                InterfaceForServer.WeaponCountChange(weapons[i].weaponIndex, GameData.weaponDatas[weapons[i].weaponIndex].weaponCount + count, null);
            }
        }
    }

    //当拥有的武器被用完时，自动选择下一个拥有的武器
    public void UpdateSelectedWeapon()
    {
        // Searches from the last weapon down, so the highest-index weapon that is owned or
        // permanent wins; if none qualifies, the saved index stays as it was.
        for (int i = weapons.Length - 1; i>= 0; i--)
        {
            weapons[i].UpdateValue();
            if (weapons[i].weaponCount >= 1 || weapons[i].isForever)
            {
                GameData.weaponShowIndex = i;
                break;
            }
        }
        SelectByIndex(GameData.weaponShowIndex);
    }

    public WeaponData SelectedWeapon()
    {
        return weapons[GameData.weaponShowIndex];
    }

    /// <summary>
    /// The index is saved to GameData and storage even when it matches no weapon in the array.
    /// </summary>
    public void SelectByIndex(int index)
    {
        selectedIndex = index;
        for (int i = 0; i < weapons.Length; i++)
        {
            if (i == index)
            {
                weapons[i].isSelected = true;
            }
            else
            {
                weapons[i].isSelected = false;
            }
        }

        GameData.weaponShowIndex = index;
        CommonUtil.SetDataInt("WeaponShowIndex", GameData.weaponShowIndex);
    }

    public void LotteryWeapon()
    {
        lotteryController.ShowDiamond();
    }

    /// <summary>
    /// Repeats the purchase of the weapon last passed to BuyWeapon; buyIndex starts at 0.
    /// </summary>
    public void BuySelectedWeapon()
    {
        BuyWeapon(buyIndex);
    }

    public void BuyWeapon(int index)
    {
        buyIndex = index;
        GameAnalytics.EventAnaytics("Button_Click_BuyWeapon_" + weapons[buyIndex].type.ToString());

        // In the menu guide the weapon is given free: CostSuccess runs at once, and the server
        // gets the count plus one with an empty callback.
        if (GameData.isShowMenuGuide)
        {
            CostSuccess();

            InterfaceForServer.WeaponCountChange(buyIndex, GameData.weaponDatas[buyIndex].weaponCount + 1, (bool ondone) =>
             {
             });
        }
        else
        {
            // A diamond purchase first queues its cost with DiamondBuyQueue and clears the queue
            // in the callback before CostSuccess; e.g. 50 diamonds and a cost of 20 sends 30 left.
            if (weapons[buyIndex].buyCost.type == CostType.Diamond)
            {
                if (GameData.diamondCount >= weapons[buyIndex].buyCost.value)
                {
                    DiamondBuyQueue.instance.AddBuyCactus(weapons[buyIndex].buyCost.value, this);
                    InterfaceForServer.DiamondBuyWeapon(buyIndex, GameData.weaponDatas[buyIndex].weaponCount + 1,
                        GameData.diamondCount - weapons[buyIndex].buyCost.value, (bool ondone) =>
                        {
                            DiamondBuyQueue.instance.RemoveAll();
                            CostSuccess();
                        });
                }
                else
                {
                    DialogRootController.instance.ShowDialog(DialogType.DiamondDeficiency);
                }
            }

            // This is a separate if, so a cost type of Lottery or None passes both checks and does
            // nothing.
            if (weapons[buyIndex].buyCost.type == CostType.Gold)
            {
                if (GameData.goldCount >= weapons[buyIndex].buyCost.value)
                {
                    InterfaceForServer.GoldBuyWeapon(buyIndex, GameData.weaponDatas[buyIndex].weaponCount + 1,
                    GameData.goldCount - weapons[buyIndex].buyCost.value, (bool ondone) =>
                    CostSuccess());
                }
                else
                {
                    DialogRootController.instance.ShowDialog(DialogType.GoldSpree);
                }
            }
        }
    }

    public void CostSuccess()
    {
        GameAnalytics.BuyPropAnaytics("Weapon_" + weapons[buyIndex].type.ToString(), weapons[buyIndex].buyCost.type,
            weapons[buyIndex].buyCost.value);

        SoundManager.instance.PlayBuySuccess();
        SelectByIndex(buyIndex);
    }
}
