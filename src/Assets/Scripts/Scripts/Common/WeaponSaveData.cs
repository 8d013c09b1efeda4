/*
 * Stored for each weapon: how many the player owns and whether it is permanent.
 */
using System;

using UnityEngine;

/// <summary>
/// 武器的存储系统数据
/// </summary>
public class WeaponSaveData
{
    public int weaponCount;

    public Boolean isForever;
}
