using UnityEngine;

/// <summary>
/// Take button of the quest reward panel. reward_manager hands it the reward of the quest of
/// Global.npc_num each time the panel opens; a tap grants the souls and the item (kind -1 is none),
/// moves that NPC's quest on to the next one, saves and closes the talk.
/// </summary>
public class quest_success : MonoBehaviour
{
    public GameObject _GM, _quest_manager, _bang_manager, _talk_balloon;

    private int soul, kind, num, count;

    public void trans(int soul, int kind, int num, int count)
    {
        this.soul = soul;
        this.kind = kind;
        this.num = num;
        this.count = count;
    }

    private void OnMouseDown()
    {
        GlobalMember.Global.dorothyData.Soul += soul;

        // A piece already owned keeps its reinforce level. Items are counts added to.
        switch (kind)
        {
            case 0:
                if (GlobalMember.Global.myWeapon_int[num] == -1)
                {
                    weapon_get();
                    _GM.GetComponent<item_data>().SaveWeapon();
                }
                break;
            case 1:
                if (GlobalMember.Global.myClothes_int[num] == -1)
                {
                    clothes_get();
                    _GM.GetComponent<item_data>().SaveClothes();
                }
                break;
            case 2:
                if (GlobalMember.Global.myAccessory_int[num] == -1)
                {
                    accessory_get();
                    _GM.GetComponent<item_data>().SaveAccessory();
                }
                break;
            case 3:
                switch (num)
                {
                    case 0: GlobalMember.Global.myItem.potion += count; break;
                    case 1: GlobalMember.Global.myItem.reinforce_stone += count; break;
                    case 2: GlobalMember.Global.myItem.revival_stone += count; break;
                }
                _GM.GetComponent<item_data>().SaveItem();
                break;
        }
        // The ownership arrays are rebuilt from the named fields just set.
        _GM.GetComponent<item_data>().load_data_trans();

        // Main quests (NPC 1 and 5) share main_q_num; sub-quest NPCs 2, 3, 6 and 7 use slots 0 to 3.
        switch (GlobalMember.Global.npc_num)
        {
            case 1:
            case 5:
                GlobalMember.Global.dorothyData.main_q_num++;
                GlobalMember.Global.dorothyData.main_q_state = 0;
                // Blue_village's main quests end at 4: the chief's talk 2 opens on the next arrival.
                if (GlobalMember.Global.dorothyData.main_q_num == 4)
                {
                    GlobalMember.Global.dorothyData.epic_talk_bool = true;
                }
                break;
            case 2: sub_next(0); break;
            case 3: sub_next(1); break;
            case 6: sub_next(2); break;
            case 7: sub_next(3); break;
        }
        _GM.GetComponent<GM>().SaveData();

        _quest_manager.GetComponent<quest_manager>().Quest_init();
        _bang_manager.GetComponent<npc_bang>().bang_init();

        // Closes the panel and the talk, and shows the balloon's close button that Quest hid.
        transform.parent.gameObject.SetActive(false);
        GlobalMember.Global.balloon_num = 0;
        _talk_balloon.transform.GetChild(10).gameObject.SetActive(true);
    }

    void sub_next(int k)
    {
        GlobalMember.Global.dorothyData.sub_q_num[k]++;
        GlobalMember.Global.dorothyData.sub_q_state[k] = 0;
        GlobalMember.Global.dorothyData.sub_q_ing[k] = 0;
    }

    /// <summary>
    /// Slot numbers as in item_data.load_data_trans.
    /// </summary>
    void weapon_get()
    {
        switch (num)
        {
            case 0: GlobalMember.Global.myWeapon.Wood_Sword = 0; break;
            case 1: GlobalMember.Global.myWeapon.Rapier = 0; break;
            case 2: GlobalMember.Global.myWeapon.Iron_Sword = 0; break;
            case 3: GlobalMember.Global.myWeapon.Katana = 0; break;
            case 11: GlobalMember.Global.myWeapon.Dark_Sword = 0; break;
            case 12: GlobalMember.Global.myWeapon.Lion_Sword = 0; break;
            case 21: GlobalMember.Global.myWeapon.Shark_Teeth = 0; break;
            case 22: GlobalMember.Global.myWeapon.Giant_GreatSword = 0; break;
            case 23: GlobalMember.Global.myWeapon.Wyvern_Claw = 0; break;
            case 24: GlobalMember.Global.myWeapon.Wanderer_Sword = 0; break;
        }
    }

    void clothes_get()
    {
        switch (num)
        {
            case 0: GlobalMember.Global.myClothes.Apron = 0; break;
            case 1: GlobalMember.Global.myClothes.Suit = 0; break;
            case 2: GlobalMember.Global.myClothes.Hanbok = 0; break;
            case 3: GlobalMember.Global.myClothes.Xipao = 0; break;
            case 4: GlobalMember.Global.myClothes.One_piece = 0; break;
            case 11: GlobalMember.Global.myClothes.Leather_armor = 0; break;
            case 12: GlobalMember.Global.myClothes.Uniform = 0; break;
            case 13: GlobalMember.Global.myClothes.Warrior_armor = 0; break;
            case 14: GlobalMember.Global.myClothes.Wanderer_clothes = 0; break;
            case 21: GlobalMember.Global.myClothes.Plate_armor = 0; break;
            case 22: GlobalMember.Global.myClothes.Cristal_armor = 0; break;
            case 23: GlobalMember.Global.myClothes.Blue_knight = 0; break;
        }
    }

    void accessory_get()
    {
        switch (num)
        {
            case 0: GlobalMember.Global.myAccessory.Witchs_Soul = 0; break;
            case 1: GlobalMember.Global.myAccessory.Sylphs_Gloves = 0; break;
            case 2: GlobalMember.Global.myAccessory.Vampire_teeth = 0; break;
            case 3: GlobalMember.Global.myAccessory.Bloodstained_Gauntlets = 0; break;
            case 4: GlobalMember.Global.myAccessory.Orcs_serum = 0; break;
            case 5: GlobalMember.Global.myAccessory.Soulful_bottle = 0; break;
            case 6: GlobalMember.Global.myAccessory.Harpys_Feather = 0; break;
            case 7: GlobalMember.Global.myAccessory.Trolls_Belt = 0; break;
            case 8: GlobalMember.Global.myAccessory.Stone_of_vitality = 0; break;
            case 9: GlobalMember.Global.myAccessory.Scarecrow_Brain = 0; break;
            case 10: GlobalMember.Global.myAccessory.Steel_Heart = 0; break;
            case 11: GlobalMember.Global.myAccessory.Lion_Brave = 0; break;
        }
    }
}
