/*
 * Loads and saves the player's equipment and consumable inventory for the current save slot,
 * stored in PlayerPrefs as JSON under keys made of a category prefix plus
 * GlobalMember.Global.datanum. Awake calls LoadItem, which writes defaults on first use, reads all
 * four JSON strings into the serialized data objects and makes those objects the shared
 * GlobalMember.Global inventory. load_data_trans then copies each named field into a fixed slot of
 * the *_int arrays that the shop and equip scripts read, where 0 means owned and -1 not owned.
 * Each Save method writes one category, and item_buy calls them after a purchase.
 */
using UnityEngine;

public class item_data : MonoBehaviour
{
    /// <summary>
    /// LoadItem reads into this object and then assigns it to GlobalMember.Global.myWeapon.
    /// </summary>
    public WeaponData weaponData;
    
    public ClothesData clothesData;
    
    public AccessoryData accessoryData;
    public ItemData itemData;

    void Awake()
    {
        LoadItem();
    }
    void Start()
    {
        
    }
    /// <summary>
    /// Default inventory for a new save slot. The first item of each equipment category is owned
    /// (0) and every other item is -1. The player starts with 0 potions and 5 of each stone. All
    /// four categories are saved at the end so that LoadItem can read them back straight away.
    /// </summary>
    private void start_data()
    {
        GlobalMember.Global.myWeapon.Wood_Sword = 0;
        GlobalMember.Global.myWeapon.Rapier = -1;
        GlobalMember.Global.myWeapon.Iron_Sword = -1;
        GlobalMember.Global.myWeapon.Katana = -1;
        GlobalMember.Global.myWeapon.Dark_Sword = -1;
        GlobalMember.Global.myWeapon.Lion_Sword = -1;
        GlobalMember.Global.myWeapon.Shark_Teeth = -1;
        GlobalMember.Global.myWeapon.Giant_GreatSword = -1;
        GlobalMember.Global.myWeapon.Wyvern_Claw = -1;
        GlobalMember.Global.myWeapon.Wanderer_Sword = -1;
        
        GlobalMember.Global.myClothes.Apron = 0;
        GlobalMember.Global.myClothes.Suit = -1;
        GlobalMember.Global.myClothes.Hanbok = -1;
        GlobalMember.Global.myClothes.Xipao = -1;
        GlobalMember.Global.myClothes.One_piece = -1;
        GlobalMember.Global.myClothes.Leather_armor = -1;
        GlobalMember.Global.myClothes.Uniform = -1;
        GlobalMember.Global.myClothes.Warrior_armor = -1;
        GlobalMember.Global.myClothes.Plate_armor = -1;
        GlobalMember.Global.myClothes.Cristal_armor = -1;
        GlobalMember.Global.myClothes.Blue_knight = -1;
        GlobalMember.Global.myClothes.Wanderer_clothes = -1;

        GlobalMember.Global.myAccessory.Witchs_Soul = 0;
        GlobalMember.Global.myAccessory.Sylphs_Gloves = -1;
        GlobalMember.Global.myAccessory.Vampire_teeth = -1;
        GlobalMember.Global.myAccessory.Bloodstained_Gauntlets = -1;
        GlobalMember.Global.myAccessory.Orcs_serum = -1;
        GlobalMember.Global.myAccessory.Soulful_bottle = -1;
        GlobalMember.Global.myAccessory.Harpys_Feather = -1;
        GlobalMember.Global.myAccessory.Trolls_Belt = -1;
        GlobalMember.Global.myAccessory.Stone_of_vitality = -1;
        GlobalMember.Global.myAccessory.Scarecrow_Brain = -1;
        GlobalMember.Global.myAccessory.Steel_Heart = -1;
        GlobalMember.Global.myAccessory.Lion_Brave = -1;

        GlobalMember.Global.myItem.potion = 0;
        GlobalMember.Global.myItem.reinforce_stone = 5;
        GlobalMember.Global.myItem.revival_stone = 5;

        SaveWeapon();
        SaveClothes();
        SaveAccessory();
        SaveItem();
    }
    /// <summary>
    /// Must run before anything reads the global inventory or the *_int arrays. The slot is chosen
    /// by datanum at call time: datanum 2, for example, reads weapondata_2, clothesdata_2,
    /// accessorydata_2 and itemdata_2.
    /// </summary>
    public void LoadItem()
    {
        string key_w = "weapondata_" + string.Format("{0}", GlobalMember.Global.datanum);
        string key_c = "clothesdata_" + string.Format("{0}", GlobalMember.Global.datanum);
        string key_a = "accessorydata_" + string.Format("{0}", GlobalMember.Global.datanum);
        string key_i = "itemdata_" + string.Format("{0}", GlobalMember.Global.datanum);
        // Only the weapon key is checked; when it is missing, start_data writes all four
        // categories, so the reads below find stored data.
        if (!PlayerPrefs.HasKey(key_w))
        {
            start_data();
        }

        var json_w = PlayerPrefs.GetString(key_w);
        var json_c = PlayerPrefs.GetString(key_c);
        var json_a = PlayerPrefs.GetString(key_a);
        var json_i = PlayerPrefs.GetString(key_i);
        // FromJsonOverwrite fills the existing serialized objects in place, so fields absent from
        // the JSON keep their current values.
        JsonUtility.FromJsonOverwrite(json_w, weaponData);
        JsonUtility.FromJsonOverwrite(json_c, clothesData);
        JsonUtility.FromJsonOverwrite(json_a, accessoryData);
        JsonUtility.FromJsonOverwrite(json_i, itemData);

        // From here on the globals refer to the loaded objects, and the Save methods and item_buy
        // change them through these references.
        GlobalMember.Global.myWeapon = weaponData;
        GlobalMember.Global.myClothes = clothesData;
        GlobalMember.Global.myAccessory = accessoryData;
        GlobalMember.Global.myItem = itemData;

        string key_n = "newitem_" + string.Format("{0}", GlobalMember.Global.datanum);
        // One-time step per slot: when the newitem flag is absent, the Wanderer weapon and clothes
        // are set to not owned and saved, and the flag is stored so later loads skip this block.
        if (!PlayerPrefs.HasKey(key_n))
        {
            GlobalMember.Global.myWeapon.Wanderer_Sword = -1;
            GlobalMember.Global.myClothes.Wanderer_clothes = -1;

            SaveWeapon();
            SaveClothes();

            PlayerPrefs.SetInt(key_n, 1);
        }
        
        // Runs last so the ownership arrays reflect both the loaded data and the adjustment above.
        load_data_trans();
    }
    /// <summary>
    /// Rebuilds the index-based ownership arrays from the named fields. These indices must match
    /// the cases in item_buy.OnMouseDown: for example, Katana is slot 3 and Wyvern_Claw slot 23.
    /// </summary>
    public void load_data_trans()
    {
        // Slots 0 to 29 are all set to -1 first, so any index without a named item reads as not
        // owned; each array needs at least 30 elements.
        for(int i = 0; i < 30; i++)
        {
            GlobalMember.Global.myWeapon_int[i] = -1;
            GlobalMember.Global.myClothes_int[i] = -1;
            GlobalMember.Global.myAccessory_int[i] = -1;
            GlobalMember.Global.myItem_int[i] = -1;
        }
        
        GlobalMember.Global.myWeapon_int[0] = GlobalMember.Global.myWeapon.Wood_Sword;
        GlobalMember.Global.myWeapon_int[1] = GlobalMember.Global.myWeapon.Rapier;
        GlobalMember.Global.myWeapon_int[2] = GlobalMember.Global.myWeapon.Iron_Sword;
        GlobalMember.Global.myWeapon_int[3] = GlobalMember.Global.myWeapon.Katana;
        GlobalMember.Global.myWeapon_int[11] = GlobalMember.Global.myWeapon.Dark_Sword;
        GlobalMember.Global.myWeapon_int[12] = GlobalMember.Global.myWeapon.Lion_Sword;
        GlobalMember.Global.myWeapon_int[21] = GlobalMember.Global.myWeapon.Shark_Teeth;
        GlobalMember.Global.myWeapon_int[22] = GlobalMember.Global.myWeapon.Giant_GreatSword;
        GlobalMember.Global.myWeapon_int[23] = GlobalMember.Global.myWeapon.Wyvern_Claw;
        GlobalMember.Global.myWeapon_int[24] = GlobalMember.Global.myWeapon.Wanderer_Sword;

        GlobalMember.Global.myClothes_int[0] = GlobalMember.Global.myClothes.Apron;
        GlobalMember.Global.myClothes_int[1] = GlobalMember.Global.myClothes.Suit;
        GlobalMember.Global.myClothes_int[2] = GlobalMember.Global.myClothes.Hanbok;
        GlobalMember.Global.myClothes_int[3] = GlobalMember.Global.myClothes.Xipao;
        GlobalMember.Global.myClothes_int[4] = GlobalMember.Global.myClothes.One_piece;
        GlobalMember.Global.myClothes_int[11] = GlobalMember.Global.myClothes.Leather_armor;
        GlobalMember.Global.myClothes_int[12] = GlobalMember.Global.myClothes.Uniform;
        GlobalMember.Global.myClothes_int[13] = GlobalMember.Global.myClothes.Warrior_armor;
        GlobalMember.Global.myClothes_int[14] = GlobalMember.Global.myClothes.Wanderer_clothes;
        GlobalMember.Global.myClothes_int[21] = GlobalMember.Global.myClothes.Plate_armor;
        GlobalMember.Global.myClothes_int[22] = GlobalMember.Global.myClothes.Cristal_armor;
        GlobalMember.Global.myClothes_int[23] = GlobalMember.Global.myClothes.Blue_knight;

        GlobalMember.Global.myAccessory_int[0] = GlobalMember.Global.myAccessory.Witchs_Soul;
        GlobalMember.Global.myAccessory_int[1] = GlobalMember.Global.myAccessory.Sylphs_Gloves;
        GlobalMember.Global.myAccessory_int[2] = GlobalMember.Global.myAccessory.Vampire_teeth;
        GlobalMember.Global.myAccessory_int[3] = GlobalMember.Global.myAccessory.Bloodstained_Gauntlets;
        GlobalMember.Global.myAccessory_int[4] = GlobalMember.Global.myAccessory.Orcs_serum;
        GlobalMember.Global.myAccessory_int[5] = GlobalMember.Global.myAccessory.Soulful_bottle;
        GlobalMember.Global.myAccessory_int[6] = GlobalMember.Global.myAccessory.Harpys_Feather;
        GlobalMember.Global.myAccessory_int[7] = GlobalMember.Global.myAccessory.Trolls_Belt;
        GlobalMember.Global.myAccessory_int[8] = GlobalMember.Global.myAccessory.Stone_of_vitality;
        GlobalMember.Global.myAccessory_int[9] = GlobalMember.Global.myAccessory.Scarecrow_Brain;
        GlobalMember.Global.myAccessory_int[10] = GlobalMember.Global.myAccessory.Steel_Heart;
        GlobalMember.Global.myAccessory_int[11] = GlobalMember.Global.myAccessory.Lion_Brave;

        GlobalMember.Global.myItem_int[0] = GlobalMember.Global.myItem.potion;
        GlobalMember.Global.myItem_int[1] = GlobalMember.Global.myItem.reinforce_stone;
        GlobalMember.Global.myItem_int[2] = GlobalMember.Global.myItem.revival_stone;
    }
    /// <summary>
    /// Serializes the global weapon object as indented JSON (the true argument) under the key
    /// LoadItem reads, then PlayerPrefs.Save writes it to storage at once.
    /// </summary>
    public void SaveWeapon()
    {
        string key = "weapondata_" + string.Format("{0}", GlobalMember.Global.datanum);
        var json = JsonUtility.ToJson(GlobalMember.Global.myWeapon, true);
        PlayerPrefs.SetString(key, json);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Same pattern as SaveWeapon, using the clothes key and the global clothes object.
    /// </summary>
    public void SaveClothes()
    {
        string key = "clothesdata_" + string.Format("{0}", GlobalMember.Global.datanum);
        var json = JsonUtility.ToJson(GlobalMember.Global.myClothes, true);
        PlayerPrefs.SetString(key, json);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Same pattern, using the accessory key and object.
    /// </summary>
    public void SaveAccessory()
    {
        string key = "accessorydata_" + string.Format("{0}", GlobalMember.Global.datanum);
        var json = JsonUtility.ToJson(GlobalMember.Global.myAccessory, true);
        PlayerPrefs.SetString(key, json);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Same pattern for consumables, which start_data saves along with the three equipment
    /// categories.
    /// </summary>
    public void SaveItem()
    {
        string key = "itemdata_" + string.Format("{0}", GlobalMember.Global.datanum);
        var json = JsonUtility.ToJson(GlobalMember.Global.myItem, true);
        PlayerPrefs.SetString(key, json);
        PlayerPrefs.Save();
    }
}
