/*
 * Serializable equipped indices: potion, weapon, clothes and three accessory slots.
 */
using UnityEngine;

[System.Serializable]
public class MyEquipData
{
    public int Potion;

    public int Weapon;

    public int Clothes;

    public int Accessory_0;

    public int Accessory_1;

    public int Accessory_2;
}
