using UnityEngine;

/// <summary>
/// Title-screen preview of Dorothy: shows the weapon (child 0) and clothes (child 1) equipped in
/// the selected save slot.
/// </summary>
public class main_dorothy : MonoBehaviour
{
    public MyEquipData myEquipData;
    public Sprite[] Sword = new Sprite[31];
    public Sprite[] cloth = new Sprite[31];

    void Start()
    {
        init_weapon_clothes(0);
    }

    public void init_weapon_clothes(int slot)
    {
        // A slot with no equip data yet shows the start items, as item_equip_manager gives them.
        myEquipData.Weapon = 0;
        myEquipData.Clothes = 0;
        JsonUtility.FromJsonOverwrite(PlayerPrefs.GetString("equipdata_" + string.Format("{0}", slot)), myEquipData);

        transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = Sword[myEquipData.Weapon];
        transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().sprite = cloth[myEquipData.Clothes];
    }
}
