/*
 * Defines a ScriptableObject asset holding store icons and an ordered list of per-weapon data:
 * currency choice and price, display name and sprite, damage and bullet counts.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class WeaponInfo
{
    public enum WeaponBuyWith
    {
        BuyWithCash,
        BuyWithGold
    }
    public WeaponBuyWith weaponBuyWith = WeaponBuyWith.BuyWithCash;
    [Header("GUI")]
    public Sprite weaponSprite;
    public string weaponName = "Weapon Name";
    public int weaponCost = 200;

    public float weaponDamage = 100f;
    [Tooltip("Number of bullets in 1 magazine")]
    public int bullets = 6;
    [Tooltip("Total number of bullets in weapon")]
    public int totalBullets = 999;
}

[CreateAssetMenu(fileName = "Weapon List", menuName = "Store/Create Weapon List")]
public class WeaponList : ScriptableObject
{
    [Header("GUI")]
    public Sprite weaponLockedIcon;
    public Sprite weaponUnlockedIcon;
    [Space]
    public Sprite weaponCurrentIcon;
    /// <summary>
    /// WeaponManager uses a weapon's position in this list both as its store button index and as
    /// the index it passes to SaveManager ownership calls.
    /// </summary>
    public List<WeaponInfo> weapons;
}
