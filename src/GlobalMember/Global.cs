/*
 * Declares plain value records for weapons, clothes, accessories, items, NPCs and quest givers,
 * plus GlobalMember.Global, which holds lists of them and other shared values. Global's fields are
 * static, so any script reads and writes the same state without needing a reference. GM copies
 * parts of this state into SaveData, MinimapData and DorothyData for PlayerPrefs. The records are
 * structs, so an element read from a list is a copy, and editing that copy leaves the list
 * unchanged.
 */
using System.Collections.Generic;
using System.Text;

using UnityEngine;

/// <summary>
/// Weapon record with attack figures and a Soul value; the constructor sets all eight fields.
/// </summary>
public struct Weapon
{
    public int Index;
    public string Name;
    public string Explain;
    public int Atk;
    public int Min;
    public int Max;
    public float Speed;
    public int Soul;
    public Weapon(int index, string name, string explain, int atk, int min, int max, float speed, int soul)
    {
        Index = index;
        Name = name;
        Explain = explain;
        Atk = atk;
        Min = min;
        Max = max;
        Speed = speed;
        Soul = soul;
    }

}
public struct Clothes
{
    public int Index;
    public string Name;
    public string Explain;
    public int Def;
    public int Dex;
    public int Soul;
    public Clothes(int index, string name, string explain, int def, int dex, int soul)
    {
        Index = index;
        Name = name;
        Explain = explain;
        Def = def;
        Dex = dex;
        Soul = soul;
    }
}
public struct Accessory
{
    public int Index;
    public string Name;
    public string Explain;
    public string Ability;
    public int Soul;
    public Accessory(int index, string name, string explain, string ability, int soul)
    {
        Index = index;
        Name = name;
        Explain = explain;
        Ability = ability;
        Soul = soul;
    }
}
public struct Item
{
    public int Index;
    public string Name;
    public string Explain;
    public string Performance;
    public Item(int index, string name, string explain, string performance)
    {
        Index = index;
        Name = name;
        Explain = explain;
        Performance = performance;
    }
}
public struct Npc
{
    public string Name;
    public int Select_num;
    public int Shop_num;
    public string Word;
    public string Talk_0;
    public string Talk_1;
    public string Talk_2;
    public Npc(string name, int select_num, int shop_num, string word, string talk_0, string talk_1, string talk_2)
    {
        Name = name;
        Select_num = select_num;
        Shop_num = shop_num;
        Word = word;
        Talk_0 = talk_0;
        Talk_1 = talk_1;
        Talk_2 = talk_2;
    }
}
/// <summary>
/// One quest step: text for the offer, success and not-yet replies, plus Quest_soul and the item
/// kind, number and count as integers.
/// </summary>
public struct Quest_Npc
{



    public string Quest_0;
    public string Quest_1;
    public string Quest_Success;
    public string Quest_Yet;
    public string Quest_text;
    public int Quest_num;
    public int Quest_soul;
    public int Quest_item_kind;
    public int Quest_item_num;
    public int Quest_item_count;

    public Quest_Npc(string quest_0, string quest_1, string quest_success, string quest_yet, string quest_text, int quest_num, int quest_soul, int quest_item_kind, int quest_item_num, int quest_item_count)
    {
        Quest_0 = quest_0;
        Quest_1 = quest_1;
        Quest_Success = quest_success;
        Quest_Yet = quest_yet;
        Quest_text = quest_text;
        Quest_num = quest_num;
        Quest_soul = quest_soul;
        Quest_item_kind = quest_item_kind;
        Quest_item_num = quest_item_num;
        Quest_item_count = quest_item_count;
    }
}

namespace GlobalMember
{
    public class Global : MonoBehaviour
    {
        
        public static int language;

        public static List<Weapon> weapon = new List<Weapon>();
        
        public static List<Clothes> clothes = new List<Clothes>();
        
        public static List<Accessory> accessory = new List<Accessory>();
        
        public static List<Item> item = new List<Item>();
        
        public static List<Npc> npc = new List<Npc>();
        
        /// <summary>
        /// Each quest giver keeps its own list of Quest_Npc steps.
        /// </summary>
        public static List<Quest_Npc> Quest_Hubert = new List<Quest_Npc>();

        public static List<Quest_Npc> Quest_Dustin = new List<Quest_Npc>();

        public static List<Quest_Npc> Quest_Salem = new List<Quest_Npc>();

        public static List<Quest_Npc> Quest_Lowell = new List<Quest_Npc>();

        public static List<Quest_Npc> Quest_William = new List<Quest_Npc>();

        public static List<Quest_Npc> Quest_Jade = new List<Quest_Npc>();


        public static Vector3 dorothy_next;
        public static Vector3 camera_next;

        /// <summary>
        /// save_point is copied into SaveData.save_point by GM.Save_Data.
        /// </summary>
        public static Vector3 save_point;
        public static Vector3 save_camera;


        public static int dorothy_hor;

        public static int npc_num;
        
        public static int map_num;

        public static int stage_num;

        /// <summary>
        /// Save slot number. GM appends it to every PlayerPrefs key, so setting it before GM's
        /// Awake selects which slot is loaded.
        /// </summary>
        public static int datanum;
        
        public static string[] warning_t = new string[20];

        public static bool story_bool;

        public static int tutorial_clear;

        public static string[,] epic_talk = new string[10, 11];

        public static string[] boss_name = new string[15];

        public static bool map_start_bool;

        public static float hp;

        public static float sp;

        public static string[] map_name = new string[15];
        public static string[] minimap_name = new string[15];

        public static string[] prologue_text = new string[6];

        public static string[] etc_text = new string[100];

        /// <summary>
        /// Starts empty with capacity 20; appending a longer name grows the capacity.
        /// </summary>
        public static StringBuilder next_scene_name = new StringBuilder(string.Empty, 20);

        /// <summary>
        /// The first index is the stage and the second a flag below 500. GM.data_trans saves only
        /// rows 1-4 and 6-11.
        /// </summary>
        public static bool[,] stage_bool = new bool[15, 500];

        /// <summary>
        /// These fields, together with Treasure_Box_bool and lever_bool, are the ones GM.Save_Data
        /// copies into SaveData.
        /// </summary>
        public static bool save_bool;

        public static bool save_use_bool;

        public static int save_stage_num;

        public static int save_map_num;

        public static bool key;

        public static bool boss_key;

        public static int open_door_num;

        public static bool boss_door_bool;

        public static int key_num;

        public static bool boss_key_bool;

        public static int interstitial_num;

        public static int item_kind = 0;

        public static int item_num = 0;

        public static int balloon_num = 0;

        /// <summary>
        /// Refilled from stage_bool by GM.data_trans before each minimap save.
        /// </summary>
        public static MinimapData minidata = new MinimapData();
       
        public static MyEquipData myEquip = new MyEquipData();

        /// <summary>
        /// GM.LoadData replaces this with the object it deserialized into.
        /// </summary>
        public static DorothyData dorothyData = new DorothyData();

        public static WeaponData myWeapon = new WeaponData();

        public static ClothesData myClothes = new ClothesData();

        public static AccessoryData myAccessory = new AccessoryData();

        public static ItemData myItem = new ItemData();

        public static int[] myWeapon_int = new int[31];

        public static int[] myClothes_int = new int[31];

        public static int[] myAccessory_int = new int[31];

        public static int[] myItem_int = new int[31];

        public static int map_pm;

        /// <summary>
        /// Sound is on by default; es plays its click sound only while this is true.
        /// </summary>
        public static bool soundbool = true;

        public static int potion_num = 3;

        public static int last_town_num;


        /// <summary>
        /// Ten flags each, all starting true. Save_Data assigns these array references to SaveData,
        /// so save_data shares the same arrays.
        /// </summary>
        public static bool[] Treasure_Box_bool = { true, true, true, true, true, true, true, true, true, true };
        public static bool[] lever_bool = { true, true, true, true, true, true, true, true, true, true };
    }
}
