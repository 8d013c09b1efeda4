/*
 * Drives one weapon's card in the shop: name, damage, attribute text, buy or lottery button, count
 * and selection highlight. ShowInfo and ShowButton run once in Start from the WeaponData. Count
 * and selection are polled every frame and on enable, and objects are changed only when something
 * differs. Clicking the card calls SelectWeapon, which selects a usable weapon or routes to the
 * lottery or to WeaponSelectController.BuyWeapon.
 */
using UnityEngine;

public class WeaponShowController : MonoBehaviour
{
    public WeaponData weaponData;

    public WeaponSelectController selectController;

    public UILabel nameLabel;

    public UILabel countLabel;

    public UILabel damageLabel;

    public UILabel attributeLabel;

    public GameObject buyButton;

    public GameObject lotteryButton;

    public GameObject[] costIcons;

    public UILabel costLabel;

    public GameObject foreverTag;

    public GameObject selectedTag;

    public GameObject selectedLight;

    public GameObject normalLight;

    /// <summary>
    /// -1 forces the count label to be written on the first Update.
    /// </summary>
    private int weaponCount = -1;

    // Use this for initialization
    private void Start()
    {
        ShowInfo();
        ShowButton();
        Update();
    }

    void OnEnable()
    {
        Update();
    }

    private void Update()
    {
        UpdateCount();
        UpdateSelected();
    }

    private void ShowInfo()
    {
        nameLabel.text = weaponData.weaponName;
        // Each listed weapon type gets fixed description text, and any other type shows "Error".
        switch (weaponData.type)
        {
            case WeaponType.Boots: attributeLabel.text = "无"; break;
            case WeaponType.Bat: attributeLabel.text = "氮气初始量增加30%"; break;
            case WeaponType.Chain: attributeLabel.text = "金币加成20%"; break;
            case WeaponType.Cactus: attributeLabel.text = "自动恢复氮气"; break;
            default: attributeLabel.text = "Error"; break;
        }
        damageLabel.text = weaponData.damageValue + "";
    }

    private void ShowButton()
    {
        // Gold and diamond costs show the buy button with icon and price. Lottery shows the
        // forever tag when the weapon is permanent and the lottery button otherwise. None shows
        // the forever tag. This runs only from Start, so a later change to isForever is not
        // redrawn.
        switch (weaponData.buyCost.type)
        {
            case CostType.Gold:
                buyButton.SetActive(true);
                foreverTag.SetActive(false);
                lotteryButton.SetActive(false);
                weaponData.buyCost.UpdateIcon(costIcons);
                weaponData.buyCost.UpdateLabel(costLabel);
                break;
            case CostType.Diamond:
                buyButton.SetActive(true);
                foreverTag.SetActive(false);
                lotteryButton.SetActive(false);
                weaponData.buyCost.UpdateIcon(costIcons);
                weaponData.buyCost.UpdateLabel(costLabel);
                break;
            case CostType.Lottery:
                if (weaponData.isForever)
                {
                    buyButton.SetActive(false);
                    foreverTag.SetActive(true);
                    lotteryButton.SetActive(false);
                }
                else
                {
                    buyButton.SetActive(false);
                    foreverTag.SetActive(false);
                    lotteryButton.SetActive(true);
                }
                break;
            case CostType.None:
                buyButton.SetActive(false);
                foreverTag.SetActive(true);
                lotteryButton.SetActive(false);
                break;
            default: break;
        }
    }

    private void UpdateCount()
    {
        if (weaponCount != weaponData.weaponCount)
        {
            weaponCount = weaponData.weaponCount;
            // Boots show fixed unlimited text instead of a number.
            if (weaponData.type == WeaponType.Boots)
            {
                countLabel.text = "无限";
            }
            else
            {
                countLabel.text = weaponCount + "";
            }
        }
    }

    private void UpdateSelected()
    {
        // Each object is toggled only when its active state differs, so frames with no change make
        // no SetActive calls.
        if (weaponData.isSelected)
        {
            if (!selectedTag.activeInHierarchy)
            {
                selectedTag.SetActive(true);
            }
            if (!selectedLight.activeInHierarchy)
            {
                selectedLight.SetActive(true);
            }
            if (normalLight.activeInHierarchy)
            {
                normalLight.SetActive(false);
            }

        }
        else
        {
            if (selectedTag.activeInHierarchy)
            {
                selectedTag.SetActive(false);
            }
            if (selectedLight.activeInHierarchy)
            {
                selectedLight.SetActive(false);
            }
            if (!normalLight.activeInHierarchy)
            {
                normalLight.SetActive(true);
            }
        }
    }

    public void SelectWeapon()
    {
        // The weapon is selected when it is owned, free or permanent. Otherwise a non-permanent
        // lottery weapon opens the lottery, and any other weapon is bought.
        if (weaponData.weaponCount > 0 || weaponData.buyCost.type == CostType.None || weaponData.isForever)
        {
            selectController.SelectByIndex(weaponData.weaponIndex);
        }
        else
        {
            if (weaponData.buyCost.type == CostType.Lottery && !weaponData.isForever)
            {
                LotteryWeapon();
            }
            else
            {
                BuyWeapon();
            }
        }
    }

    public void BuyWeapon()
    {
        selectController.BuyWeapon(weaponData.weaponIndex);
        // During the menu guide, the guide moves to its end-of-weapon-select step after the
        // purchase request is made.
        if (GameData.isShowMenuGuide)
        {
            GuideExeMessage.instance.CloseGuide();
            GuideExeMessage.instance.ShowGuide(GuideType.END_SELECT_WEAPON);
        }
    }

    public void LotteryWeapon()
    {
        selectController.LotteryWeapon();
    }
}
