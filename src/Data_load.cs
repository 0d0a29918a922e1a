/*
 * Loads the game's localized data from JSON text assets under Resources when this component
 * awakes, and stores it in shared state on GlobalMember.Global for other scripts to read. Each
 * loader picks a file from GlobalMember.Global.language, parses it with SimpleJSON, takes named
 * sections from the root object and hands each section to a parsing method. Item, NPC and quest
 * records are appended as new objects to lists. Epic dialogue, prologue, warning, boss, map,
 * minimap and other texts are written by index into arrays that must already exist. The language
 * value must be set before this Awake runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using UnityEngine.Events;
using SimpleJSON;

/// <summary>
/// Keeps no state of its own; every result goes to GlobalMember.Global, so other scripts can use
/// the data only after this Awake has run.
/// </summary>
public class Data_load : MonoBehaviour
{
    /// <summary>
    /// Runs every loader once when the object is created. No loader reads another's output, so the
    /// call order only decides which list or array is filled first. Each loader reads the language
    /// setting at the moment it is called.
    /// </summary>
    private void Awake()
    {
        // targetFrameRate is application-wide, so this 60 fps cap holds after scene changes too.
        Application.targetFrameRate = 60;
        Item_Load();
        Npc_Load();
        Quest_Load();
        Epic_Talk_Load();
        Warning_Load();
        etc_Load();

    }
    /// <summary>
    /// Walks the weapon array in order and builds one Weapon per element, for example the element
    /// at array position 3 becomes the fourth weapon added in this call. Entries are appended, so a
    /// weapon's list position equals its JSON position only when GlobalMember.Global.weapon starts
    /// empty.
    /// </summary>
    private void ParsingJsonweapon(JSONNode weapon_in)
    {
        for (int i = 0; i < weapon_in.Count; i++)
        {
            Weapon temp = new Weapon();
            // Index is read from the data rather than taken from i, so it can differ from the
            // weapon's position in the list.
            temp.Index = (int)(weapon_in[i]["Index"]);
            temp.Name = (string)(weapon_in[i]["Name"]);
            temp.Explain = (string)(weapon_in[i]["Explain"]);
            temp.Atk = (int)(weapon_in[i]["Atk"]);
            temp.Min = (int)(weapon_in[i]["Min"]);
            temp.Max = (int)(weapon_in[i]["Max"]);
            // Speed is read as a float; every other numeric weapon field here is cast to int.
            temp.Speed = (float)(weapon_in[i]["Speed"]);
            temp.Soul = (int)(weapon_in[i]["Soul"]);

            GlobalMember.Global.weapon.Add(temp);
        }
    }
    /// <summary>
    /// Follows the weapon parser's pattern: one Clothes per array element, appended to
    /// GlobalMember.Global.clothes in file order, with Dex, Def and Soul read as integers.
    /// </summary>
    private void ParsingJsonclothes(JSONNode clothes_in)
    {
        for (int i = 0; i < clothes_in.Count; i++)
        {
            Clothes temp = new Clothes();
            temp.Index = (int)(clothes_in[i]["Index"]);
            temp.Name = (string)(clothes_in[i]["Name"]);
            temp.Explain = (string)(clothes_in[i]["Explain"]);
            temp.Dex = (int)(clothes_in[i]["Dex"]);
            temp.Def = (int)(clothes_in[i]["Def"]);
            temp.Soul = (int)(clothes_in[i]["Soul"]);

            GlobalMember.Global.clothes.Add(temp);
        }

    }
    /// <summary>
    /// Ability is kept as the raw string from the file, so any code that reads it must interpret
    /// that text itself.
    /// </summary>
    private void ParsingJsonaccessory(JSONNode accessory_in)
    {
        for (int i = 0; i < accessory_in.Count; i++)
        {
            Accessory temp = new Accessory();
            temp.Index = (int)(accessory_in[i]["Index"]);
            temp.Name = (string)(accessory_in[i]["Name"]);
            temp.Explain = (string)(accessory_in[i]["Explain"]);
            temp.Ability = (string)(accessory_in[i]["Ability"]);          
            temp.Soul = (int)(accessory_in[i]["Soul"]);
            GlobalMember.Global.accessory.Add(temp);
        }

    }
    /// <summary>
    /// Builds Item records from the item section; Performance is stored as a string and is not
    /// interpreted here.
    /// </summary>
    private void ParsingJsonitem(JSONNode item_in)
    {
        for (int i = 0; i < item_in.Count; i++)
        {
            Item temp = new Item();
            temp.Index = (int)(item_in[i]["Index"]);
            temp.Name = (string)(item_in[i]["Name"]);
            temp.Explain = (string)(item_in[i]["Explain"]);
            temp.Performance = (string)(item_in[i]["Performance"]);

            GlobalMember.Global.item.Add(temp);
        }

    }

    /// <summary>
    /// One item file holds four arrays under the keys weapon, clothes, item and accessory, and each
    /// array goes to its own parser. Each parser fills a separate list, so changing their call
    /// order changes nothing.
    /// </summary>
    private void Item_Load()
    {
        TextAsset item_data;
        // Language codes: 0 picks the _en file, 1 the _kr file and 2 the _jp file. Any other
        // value, such as 3 or -1, falls back to _en. The loaders below repeat this mapping, except
        // Warning_Load.
        if (GlobalMember.Global.language == 0)
        {
            item_data = Resources.Load<TextAsset>("Json/Item_en");
        }
        else if (GlobalMember.Global.language == 1)
        {
            item_data = Resources.Load<TextAsset>("Json/Item_kr");
        }
        else if (GlobalMember.Global.language == 2)
        {
            item_data = Resources.Load<TextAsset>("Json/Item_jp");
        }
        else
        {
            item_data = Resources.Load<TextAsset>("Json/Item_en");
        }
        // Resources.Load returns null when no asset exists at the path, so the chosen file must
        // sit in a Resources/Json folder for this line to have text to parse.
        JSONNode itemdata = JSON.Parse(item_data.text);
        JSONNode weapon_json = itemdata["weapon"];
        JSONNode clothes_json = itemdata["clothes"];
        JSONNode item_json = itemdata["item"];
        JSONNode acc_json = itemdata["accessory"];
        ParsingJsonweapon(weapon_json);
        ParsingJsonclothes(clothes_json);
        ParsingJsonaccessory(acc_json);
        ParsingJsonitem(item_json);

    }

    /// <summary>
    /// Builds one Npc per element of the npc array, with its Word string, three Talk lines and the
    /// Select_num and Shop_num integers. Records are appended to GlobalMember.Global.npc in file
    /// order.
    /// </summary>
    private void ParsingJsonnpc(JSONNode npc_in)
    {
        for (int i = 0; i < npc_in.Count; i++)
        {
            Npc temp = new Npc();
            temp.Name = (string)(npc_in[i]["Name"]);
            temp.Select_num = (int)(npc_in[i]["Select_num"]);
            temp.Shop_num = (int)(npc_in[i]["Shop_num"]);
            temp.Word = (string)(npc_in[i]["Word"]);    
            temp.Talk_0 = (string)(npc_in[i]["Talk_0"]);
            temp.Talk_1 = (string)(npc_in[i]["Talk_1"]);
            temp.Talk_2 = (string)(npc_in[i]["Talk_2"]);
            GlobalMember.Global.npc.Add(temp);
        }
    }

    /// <summary>
    /// Only the npc section of this file is parsed; any other keys in it are ignored.
    /// </summary>
    private void Npc_Load()
    {
        TextAsset npc_data;
        if (GlobalMember.Global.language == 0)
        {
            npc_data = Resources.Load<TextAsset>("Json/Npc_en");
        }
        else if (GlobalMember.Global.language == 1)
        {
            npc_data = Resources.Load<TextAsset>("Json/Npc_kr");
        }
        else if (GlobalMember.Global.language == 2)
        {
            npc_data = Resources.Load<TextAsset>("Json/Npc_jp");
        }
        else
        {
            npc_data = Resources.Load<TextAsset>("Json/Npc_en");
        }
        JSONNode npc_Data = JSON.Parse(npc_data.text);
        JSONNode npc_json = npc_Data["npc"];
        ParsingJsonnpc(npc_json);
    }

    /// <summary>
    /// Runs the same field copy six times, once per named section, and appends each Quest_Npc to
    /// that name's own list. For example, the third element of the Salem array becomes the third
    /// entry this call adds to Quest_Salem. The ten fields match across all six loops, so a field
    /// added to Quest_Npc must be read in every loop to stay consistent.
    /// </summary>
    private void ParsingJsonQuest(JSONNode Hubert_in, JSONNode Dustin_in, JSONNode Salem_in, JSONNode Lowell_in, JSONNode William_in, JSONNode Jade_in)
    {
        for (int i = 0; i < Hubert_in.Count; i++)
        {
            Quest_Npc temp = new Quest_Npc();
            temp.Quest_0 = (string)(Hubert_in[i]["Quest_0"]);
            temp.Quest_1 = (string)(Hubert_in[i]["Quest_1"]);
            temp.Quest_Success = (string)(Hubert_in[i]["Quest_Success"]);
            temp.Quest_Yet = (string)(Hubert_in[i]["Quest_Yet"]);
            temp.Quest_text = (string)(Hubert_in[i]["Quest_text"]);
            temp.Quest_num = (int)(Hubert_in[i]["Quest_num"]);
            temp.Quest_soul = (int)(Hubert_in[i]["Quest_soul"]);
            // The item kind, number and count are copied from the file as they are; nothing here
            // checks them against the item lists.
            temp.Quest_item_kind = (int)(Hubert_in[i]["Quest_item_kind"]);
            temp.Quest_item_num = (int)(Hubert_in[i]["Quest_item_num"]);
            temp.Quest_item_count = (int)(Hubert_in[i]["Quest_item_count"]);

            GlobalMember.Global.Quest_Hubert.Add(temp);
        }
        for (int i = 0; i < Dustin_in.Count; i++)
        {
            Quest_Npc temp = new Quest_Npc();
            temp.Quest_0 = (string)(Dustin_in[i]["Quest_0"]);
            temp.Quest_1 = (string)(Dustin_in[i]["Quest_1"]);
            temp.Quest_Success = (string)(Dustin_in[i]["Quest_Success"]);
            temp.Quest_Yet = (string)(Dustin_in[i]["Quest_Yet"]);
            temp.Quest_text = (string)(Dustin_in[i]["Quest_text"]);
            temp.Quest_num = (int)(Dustin_in[i]["Quest_num"]);
            temp.Quest_soul = (int)(Dustin_in[i]["Quest_soul"]);
            temp.Quest_item_kind = (int)(Dustin_in[i]["Quest_item_kind"]);
            temp.Quest_item_num = (int)(Dustin_in[i]["Quest_item_num"]);
            temp.Quest_item_count = (int)(Dustin_in[i]["Quest_item_count"]);

            GlobalMember.Global.Quest_Dustin.Add(temp);

        }
        for (int i = 0; i < Salem_in.Count; i++)
        {
            Quest_Npc temp = new Quest_Npc();
            temp.Quest_0 = (string)(Salem_in[i]["Quest_0"]);
            temp.Quest_1 = (string)(Salem_in[i]["Quest_1"]);
            temp.Quest_Success = (string)(Salem_in[i]["Quest_Success"]);
            temp.Quest_Yet = (string)(Salem_in[i]["Quest_Yet"]);
            temp.Quest_text = (string)(Salem_in[i]["Quest_text"]);
            temp.Quest_num = (int)(Salem_in[i]["Quest_num"]);
            temp.Quest_soul = (int)(Salem_in[i]["Quest_soul"]);
            temp.Quest_item_kind = (int)(Salem_in[i]["Quest_item_kind"]);
            temp.Quest_item_num = (int)(Salem_in[i]["Quest_item_num"]);
            temp.Quest_item_count = (int)(Salem_in[i]["Quest_item_count"]);

            GlobalMember.Global.Quest_Salem.Add(temp);

        }
        for (int i = 0; i < Lowell_in.Count; i++)
        {
            Quest_Npc temp = new Quest_Npc();
            temp.Quest_0 = (string)(Lowell_in[i]["Quest_0"]);
            temp.Quest_1 = (string)(Lowell_in[i]["Quest_1"]);
            temp.Quest_Success = (string)(Lowell_in[i]["Quest_Success"]);
            temp.Quest_Yet = (string)(Lowell_in[i]["Quest_Yet"]);
            temp.Quest_text = (string)(Lowell_in[i]["Quest_text"]);
            temp.Quest_num = (int)(Lowell_in[i]["Quest_num"]);
            temp.Quest_soul = (int)(Lowell_in[i]["Quest_soul"]);
            temp.Quest_item_kind = (int)(Lowell_in[i]["Quest_item_kind"]);
            temp.Quest_item_num = (int)(Lowell_in[i]["Quest_item_num"]);
            temp.Quest_item_count = (int)(Lowell_in[i]["Quest_item_count"]);

            GlobalMember.Global.Quest_Lowell.Add(temp);
        }
        for (int i = 0; i < William_in.Count; i++)
        {
            Quest_Npc temp = new Quest_Npc();
            temp.Quest_0 = (string)(William_in[i]["Quest_0"]);
            temp.Quest_1 = (string)(William_in[i]["Quest_1"]);
            temp.Quest_Success = (string)(William_in[i]["Quest_Success"]);
            temp.Quest_Yet = (string)(William_in[i]["Quest_Yet"]);
            temp.Quest_text = (string)(William_in[i]["Quest_text"]);
            temp.Quest_num = (int)(William_in[i]["Quest_num"]);
            temp.Quest_soul = (int)(William_in[i]["Quest_soul"]);
            temp.Quest_item_kind = (int)(William_in[i]["Quest_item_kind"]);
            temp.Quest_item_num = (int)(William_in[i]["Quest_item_num"]);
            temp.Quest_item_count = (int)(William_in[i]["Quest_item_count"]);

            GlobalMember.Global.Quest_William.Add(temp);
        }
        for (int i = 0; i < Jade_in.Count; i++)
        {
            Quest_Npc temp = new Quest_Npc();
            temp.Quest_0 = (string)(Jade_in[i]["Quest_0"]);
            temp.Quest_1 = (string)(Jade_in[i]["Quest_1"]);
            temp.Quest_Success = (string)(Jade_in[i]["Quest_Success"]);
            temp.Quest_Yet = (string)(Jade_in[i]["Quest_Yet"]);
            temp.Quest_text = (string)(Jade_in[i]["Quest_text"]);
            temp.Quest_num = (int)(Jade_in[i]["Quest_num"]);
            temp.Quest_soul = (int)(Jade_in[i]["Quest_soul"]);
            temp.Quest_item_kind = (int)(Jade_in[i]["Quest_item_kind"]);
            temp.Quest_item_num = (int)(Jade_in[i]["Quest_item_num"]);
            temp.Quest_item_count = (int)(Jade_in[i]["Quest_item_count"]);

            GlobalMember.Global.Quest_Jade.Add(temp);
        }


    }

    /// <summary>
    /// Looks up six sections by exact string key, one per quest giver, and parses them in a single
    /// call. The keys must match the names in the file, including case.
    /// </summary>
    private void Quest_Load()
    {
        TextAsset Quest_data;
        if (GlobalMember.Global.language == 0)
        {
            Quest_data = Resources.Load<TextAsset>("Json/Quest_en");
        }
        else if (GlobalMember.Global.language == 1)
        {
            Quest_data = Resources.Load<TextAsset>("Json/Quest_kr");
        }
        else if (GlobalMember.Global.language == 2)
        {
            Quest_data = Resources.Load<TextAsset>("Json/Quest_jp");
        }
        else
        {
            Quest_data = Resources.Load<TextAsset>("Json/Quest_en");
        }
        JSONNode Quest_npc_data = JSON.Parse(Quest_data.text);

        JSONNode Hubert_json = Quest_npc_data["Hubert"];
        JSONNode Dustin_json = Quest_npc_data["Dustin"];
        JSONNode Salem_json = Quest_npc_data["Salem"];
        JSONNode Lowell_json = Quest_npc_data["Lowell"];
        JSONNode William_json = Quest_npc_data["William"];
        JSONNode Jade_json = Quest_npc_data["Jade"];
        ParsingJsonQuest(Hubert_json, Dustin_json, Salem_json, Lowell_json, William_json, Jade_json);

    }

    /// <summary>
    /// Fills the two-dimensional epic_talk array row by row. Element i becomes row i, and its
    /// talk_0 to talk_10 fields become columns 0 to 10, so the second element's talk_3 lands in
    /// epic_talk[1, 3]. The array must already have at least as many rows as the JSON array has
    /// elements, and at least 11 columns.
    /// </summary>
    private void ParsingJsonEpic(JSONNode npc_in)
    {
        for (int i = 0; i < npc_in.Count; i++)
        {        
            GlobalMember.Global.epic_talk[i, 0] = (string)(npc_in[i]["talk_0"]);
            GlobalMember.Global.epic_talk[i, 1] = (string)(npc_in[i]["talk_1"]);
            GlobalMember.Global.epic_talk[i, 2] = (string)(npc_in[i]["talk_2"]);
            GlobalMember.Global.epic_talk[i, 3] = (string)(npc_in[i]["talk_3"]);
            GlobalMember.Global.epic_talk[i, 4] = (string)(npc_in[i]["talk_4"]);
            GlobalMember.Global.epic_talk[i, 5] = (string)(npc_in[i]["talk_5"]);
            GlobalMember.Global.epic_talk[i, 6] = (string)(npc_in[i]["talk_6"]);
            GlobalMember.Global.epic_talk[i, 7] = (string)(npc_in[i]["talk_7"]);
            GlobalMember.Global.epic_talk[i, 8] = (string)(npc_in[i]["talk_8"]);
            GlobalMember.Global.epic_talk[i, 9] = (string)(npc_in[i]["talk_9"]);
            GlobalMember.Global.epic_talk[i, 10] = (string)(npc_in[i]["talk_10"]);
        }
    }

    /// <summary>
    /// Copies each element's Text into prologue_text at the same index; the array must already hold
    /// enough slots.
    /// </summary>
    private void ParsingJsonPrologue(JSONNode text_in)
    {
        for (int i = 0; i < text_in.Count; i++)
        {
            GlobalMember.Global.prologue_text[i] = (string)(text_in[i]["Text"]);
        }
    }

    /// <summary>
    /// One file feeds both the epic dialogue table and the prologue lines, under the keys epic_talk
    /// and Prologue.
    /// </summary>
    private void Epic_Talk_Load()
    {
        TextAsset epic_data;
        if (GlobalMember.Global.language == 0)
        {
            epic_data = Resources.Load<TextAsset>("Json/Epic_Talk_en");
        }
        else if (GlobalMember.Global.language == 1)
        {
            epic_data = Resources.Load<TextAsset>("Json/Epic_Talk_kr");
        }
        else if (GlobalMember.Global.language == 2)
        {
            epic_data = Resources.Load<TextAsset>("Json/Epic_Talk_jp");
        }
        else
        {
            epic_data = Resources.Load<TextAsset>("Json/Epic_Talk_en");
        }
        JSONNode epic_talk_data = JSON.Parse(epic_data.text);
        JSONNode epic_json = epic_talk_data["epic_talk"];
        JSONNode prologue_json = epic_talk_data["Prologue"];
        ParsingJsonEpic(epic_json);
        ParsingJsonPrologue(prologue_json);
    }

    /// <summary>
    /// Writes lines by index into warning_t, so running it again overwrites the same slots instead
    /// of adding more.
    /// </summary>
    private void ParsingJsonwarning(JSONNode text_in)
    {
        for (int i = 0; i < text_in.Count; i++)
        {
            GlobalMember.Global.warning_t[i] = (string)(text_in[i]["Text"]);
        }
    }
    /// <summary>
    /// Unlike the other loaders, this one reads a single file for all languages and picks a section
    /// inside it: En for 0, Ko for 1, Jp for 2 and En for anything else. It is public and writes by
    /// index, so calling it again replaces the warning text in place.
    /// </summary>
    public void Warning_Load()
    {
        TextAsset warning_data;
        warning_data = Resources.Load<TextAsset>("Json/Warning_text");

        JSONNode warning_texts = JSON.Parse(warning_data.text);

        JSONNode lang;

        switch (GlobalMember.Global.language)
        {
            case 0:
                lang = warning_texts["En"];
                break;

            case 1:
                lang = warning_texts["Ko"];
                break;

            case 2:
                lang = warning_texts["Jp"];
                break;

            default:
                lang = warning_texts["En"];
                break;
        }

        ParsingJsonwarning(lang);
    }


    /// <summary>
    /// The boss, map and minimap parsers each copy the Name field of every element into their own
    /// string array at the same index.
    /// </summary>
    private void ParsingJsonbossname(JSONNode text_in)
    {
        for (int i = 0; i < text_in.Count; i++)
        {
            GlobalMember.Global.boss_name[i] = (string)(text_in[i]["Name"]);
        }
    }
    private void ParsingJsonmapname(JSONNode text_in)
    {
        for (int i = 0; i < text_in.Count; i++)
        {
            GlobalMember.Global.map_name[i] = (string)(text_in[i]["Name"]);
        }
    }
    private void ParsingJsonminimapname(JSONNode text_in)
    {
        for (int i = 0; i < text_in.Count; i++)
        {
            GlobalMember.Global.minimap_name[i] = (string)(text_in[i]["Name"]);
        }
    }

    /// <summary>
    /// Reads the lowercase "text" key, not the "Text" key used by the prologue and warning parsers.
    /// </summary>
    private void ParsingJsonetc(JSONNode text_in)
    {
        for (int i = 0; i < text_in.Count; i++)
        {
            GlobalMember.Global.etc_text[i] = (string)(text_in[i]["text"]);
        }
    }

    /// <summary>
    /// Loads boss, map and minimap names plus other text from one localized file. All four targets
    /// are arrays written by index, so, as with Warning_Load, calling this again replaces the
    /// earlier text rather than adding to it.
    /// </summary>
    public void etc_Load()
    {
        TextAsset etc_data;
        if (GlobalMember.Global.language == 0)
        {
            etc_data = Resources.Load<TextAsset>("Json/etc_text_en");
        }
        else if (GlobalMember.Global.language == 1)
        {
            etc_data = Resources.Load<TextAsset>("Json/etc_text_kr");
        }
        else if (GlobalMember.Global.language == 2)
        {
            etc_data = Resources.Load<TextAsset>("Json/etc_text_jp");
        }
        else
        {
            etc_data = Resources.Load<TextAsset>("Json/etc_text_en");

        }

        JSONNode etc_Data = JSON.Parse(etc_data.text);
        JSONNode bossname_json = etc_Data["Boss_Name"];
        JSONNode mapname_json = etc_Data["Map_Name"];
        JSONNode minimap_json = etc_Data["MiniMap_Name"];
        JSONNode etc_json = etc_Data["Etc_Text"];
        ParsingJsonmapname(mapname_json);
        ParsingJsonminimapname(minimap_json);
        ParsingJsonbossname(bossname_json);
        ParsingJsonetc(etc_json);
    }



}
