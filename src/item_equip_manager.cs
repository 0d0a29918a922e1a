/*
 * Keeps the player's equipment per save slot and shows it on six child slots, in this order: 0
 * potion, 1 weapon, 2 clothes, 3 to 5 accessories. LoadItem reads JSON from PlayerPrefs under a
 * key built from the save slot number, and seeds defaults first when that key is missing. It fills
 * myEquipData and then points the global myEquip at it. equip_save and accessory_out change the
 * global myEquip, write it back through save, then refresh the display with equip. equip waits a
 * frame, then pushes item numbers to each slot's my_equip and reinforcement levels to its
 * item_buildup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class item_equip_manager : MonoBehaviour
{
    /// <summary>
    /// Target of FromJsonOverwrite in LoadItem; its contents then become the global myEquip.
    /// </summary>
    public MyEquipData myEquipData;
    public string FilePath;
    public string EquipPath;

    void Awake()
    {
        EquipPath = Path.Combine(Application.dataPath, "Resources/Json/Dorothy_Equip.json");
        // Loading here in Awake makes the global myEquip current before OnEnable's equip reads it.
        LoadItem();
    }

    void OnEnable()
    {
        equip();
    }

    /// <summary>
    /// Default equipment for a save slot with no record: item 0 in weapon, clothes, potion and the
    /// first accessory slot, and -1 (empty) in the other two accessory slots. It is saved at once
    /// so LoadItem can read it straight back.
    /// </summary>
    void start_data()
    {
        GlobalMember.Global.myEquip.Weapon = 0;
        GlobalMember.Global.myEquip.Clothes = 0;
        GlobalMember.Global.myEquip.Potion = 0;
        GlobalMember.Global.myEquip.Accessory_0 = 0;
        GlobalMember.Global.myEquip.Accessory_1 = -1;
        GlobalMember.Global.myEquip.Accessory_2 = -1;
        save();
    }

    //데이터 불러오기 함수
    public void LoadItem()
    {
        // Key is "equipdata_" plus the save slot number, e.g. slot 2 gives "equipdata_2"; save
        // builds the same key.
        string key = "equipdata_" + string.Format("{0}", GlobalMember.Global.datanum);
        if (!PlayerPrefs.HasKey(key))
        {
            // Seeds and saves defaults so the GetString below finds a record.
            start_data();
        }
        
        string FromJsonData = PlayerPrefs.GetString(key);
        // FromJsonOverwrite fills the existing myEquipData object in place rather than creating a
        // new one.
        JsonUtility.FromJsonOverwrite(FromJsonData, myEquipData);
        GlobalMember.Global.myEquip = myEquipData;
    }
    void save()
    {
        string key = "equipdata_" + string.Format("{0}", GlobalMember.Global.datanum);
        // Serialises the global myEquip, not myEquipData, so changes meant to persist must be made
        // on the global copy.
        string ToJsonData = JsonUtility.ToJson(GlobalMember.Global.myEquip);
        PlayerPrefs.SetString(key, ToJsonData);
        // Flushes PlayerPrefs to disk immediately instead of waiting for a later automatic save.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Empties accessory slot 0, 1 or 2 by setting it to -1 and clears that slot's reinforcement
    /// label; any other number changes nothing but still saves and refreshes.
    /// </summary>
    public void accessory_out(int accessory_num)
    {
        switch (accessory_num)
        {
            case 0: GlobalMember.Global.myEquip.Accessory_0 = -1;
                transform.GetChild(3).GetChild(2).gameObject.GetComponent<item_buildup>().init();break;
            case 1: GlobalMember.Global.myEquip.Accessory_1 = -1;
                transform.GetChild(4).GetChild(2).gameObject.GetComponent<item_buildup>().init(); break;
            case 2: GlobalMember.Global.myEquip.Accessory_2 = -1;
                transform.GetChild(5).GetChild(2).gameObject.GetComponent<item_buildup>().init(); break;
            default:break;
        }
        save();
        equip();
    }
    /// <summary>
    /// item_kind 0 and 1 overwrite weapon and clothes outright; kind 3 stores nothing but still
    /// saves and refreshes.
    /// </summary>
    public void equip_save(int item_kind, int item_num)
    { 
        switch (item_kind)
        {
            case 0: GlobalMember.Global.myEquip.Weapon = item_num; break;
            case 1: GlobalMember.Global.myEquip.Clothes = item_num; break;
            // An accessory goes into the first empty slot (-1) in order 0, 1, 2, and only if it is
            // not already in one of the other two slots. Example: slots {4, -1, -1} with item 7
            // become {4, 7, -1}, while item 4 leaves them unchanged.
            case 2:
                if (GlobalMember.Global.myEquip.Accessory_0 == -1)
                {
                    if (GlobalMember.Global.myEquip.Accessory_1 != item_num && GlobalMember.Global.myEquip.Accessory_2 != item_num)
                        GlobalMember.Global.myEquip.Accessory_0 = item_num;
                }
                else if (GlobalMember.Global.myEquip.Accessory_1 == -1)
                {
                    if (GlobalMember.Global.myEquip.Accessory_0 != item_num && GlobalMember.Global.myEquip.Accessory_2 != item_num)
                        GlobalMember.Global.myEquip.Accessory_1 = item_num;
                }
                else if (GlobalMember.Global.myEquip.Accessory_2 == -1)
                {
                    if (GlobalMember.Global.myEquip.Accessory_0 != item_num && GlobalMember.Global.myEquip.Accessory_1 != item_num)
                        GlobalMember.Global.myEquip.Accessory_2 = item_num;
                }
                else
                {
                    // With all three slots full, slot 0 is replaced, unless the item already sits
                    // in slot 1 or 2.
                    if (GlobalMember.Global.myEquip.Accessory_1 != item_num && GlobalMember.Global.myEquip.Accessory_2 != item_num)
                        GlobalMember.Global.myEquip.Accessory_0 = item_num;
                }
                break;
            case 3: break;
        }
        save();
        equip();
    }
    public void equip()
    {
        // Runs as a coroutine so the child updates happen one frame after the call, not during it.
        StartCoroutine("equip_tum");
    }
    public IEnumerator equip_tum()
    {
        yield return null;
        transform.GetChild(0).GetChild(0).gameObject.GetComponent<my_equip>().equip_item(GlobalMember.Global.myEquip.Potion);
        transform.GetChild(1).GetChild(0).gameObject.GetComponent<my_equip>().equip_item(GlobalMember.Global.myEquip.Weapon);
        transform.GetChild(2).GetChild(0).gameObject.GetComponent<my_equip>().equip_item(GlobalMember.Global.myEquip.Clothes);
        transform.GetChild(3).GetChild(0).gameObject.GetComponent<my_equip>().equip_item(GlobalMember.Global.myEquip.Accessory_0);
        transform.GetChild(4).GetChild(0).gameObject.GetComponent<my_equip>().equip_item(GlobalMember.Global.myEquip.Accessory_1);
        transform.GetChild(5).GetChild(0).gameObject.GetComponent<my_equip>().equip_item(GlobalMember.Global.myEquip.Accessory_2);
        
        // Reinforcement levels are looked up by equipped item number; weapon and clothes index
        // their arrays directly, so those two values must be valid indexes here.
        int reinforce_num = GlobalMember.Global.myWeapon_int[GlobalMember.Global.myEquip.Weapon];
        transform.GetChild(1).GetChild(2).gameObject.GetComponent<item_buildup>().equip_buildup(reinforce_num);
        reinforce_num = GlobalMember.Global.myClothes_int[GlobalMember.Global.myEquip.Clothes];
        transform.GetChild(2).GetChild(2).gameObject.GetComponent<item_buildup>().equip_buildup(reinforce_num);
        // The potion label uses the level stored at myItem_int index 0, whatever potion number is
        // equipped.
        reinforce_num = GlobalMember.Global.myItem_int[0];
        transform.GetChild(0).GetChild(1).gameObject.GetComponent<item_buildup>().equip_buildup(reinforce_num);
        // Accessory slots holding -1 are skipped, so their label stays as accessory_out or an
        // earlier refresh left it.
        if(GlobalMember.Global.myEquip.Accessory_0 != -1)
        {
            reinforce_num = GlobalMember.Global.myAccessory_int[GlobalMember.Global.myEquip.Accessory_0];
            transform.GetChild(3).GetChild(2).gameObject.GetComponent<item_buildup>().equip_buildup(reinforce_num);
        }
        if(GlobalMember.Global.myEquip.Accessory_1 != -1)
        {
            reinforce_num = GlobalMember.Global.myAccessory_int[GlobalMember.Global.myEquip.Accessory_1];
            transform.GetChild(4).GetChild(2).gameObject.GetComponent<item_buildup>().equip_buildup(reinforce_num);
        }
        if(GlobalMember.Global.myEquip.Accessory_2 != -1)
        {
            reinforce_num = GlobalMember.Global.myAccessory_int[GlobalMember.Global.myEquip.Accessory_2];
            transform.GetChild(5).GetChild(2).gameObject.GetComponent<item_buildup>().equip_buildup(reinforce_num);
        }

    }
}
