/*
 * Holds one weapon's fixed shop settings and copies its live count and permanent flag from
 * GameData.weaponDatas at weaponIndex on start, on enable and every frame, so other scripts can
 * read current values from this component.
 */
using System;

using UnityEngine;

/// <summary>
/// 记录每种武器的信息
/// </summary>
public class WeaponData : MonoBehaviour
{
    public int weaponIndex;

    public string weaponName;

    public WeaponType type;

    public CostInfo buyCost;

    public int damageValue;

    public int weaponCount;

    public Boolean  isSelected;

    public Boolean isForever;

    private void Start()
    {
        Update();
    }

    void OnEnable()
    {
        Update();
    }

    private void Update()
    {
        UpdateValue();
    }

    public void UpdateValue()
    {
        weaponCount = GameData.weaponDatas[weaponIndex].weaponCount;
        isForever = GameData.weaponDatas[weaponIndex].isForever;
    }
}
