/*
 * Fills a quest reward panel whenever it is enabled, reading the current quest's reward from a
 * per-NPC table in GlobalMember.Global. GlobalMember.Global.npc_num picks the table, and
 * dorothyData's main or sub quest progress picks the entry. The soul amount goes to the third
 * grandchild under child 0. Item kind, number and count go to the image, text and count under
 * child 1. Child 2's quest_success component gets all four values through trans. For npc_num 2 and
 * 6 the item row under child 1 is hidden, and only the soul amount is passed on.
 */
using UnityEngine;

/// <summary>
/// Depends on a fixed child layout: child 0 must have at least three children, child 1 at least
/// three, and child 2 must carry quest_success, or the GetChild and GetComponent chains below fail.
/// </summary>
public class reward_manager : MonoBehaviour
{
    /// <summary>
    /// The panel starts hidden; other code must activate it, which triggers OnEnable to refill the
    /// reward values.
    /// </summary>
    private void Awake()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs on every activation, so the values always come from the quest state at the moment the
    /// panel is shown, not when it was created.
    /// </summary>
    private void OnEnable()
    {
        // The item row is turned back on first because cases 2 and 6 hide it; without this, a
        // soul-only reward would leave the row hidden for the next NPC's item reward.
        transform.GetChild(1).gameObject.SetActive(true);
        // Only npc_num values 1, 2, 3, 5, 6 and 7 are handled; any other value (0, 4 or above 7)
        // leaves the previous texts, image and quest_success values in place, with the item row
        // shown.
        switch (GlobalMember.Global.npc_num)
        {
            case 1:
                // Hubert's rewards are indexed directly by main_q_num, so main quest 2 reads
                // Quest_Hubert[2]. The soul value is turned into a string before it is passed to
                // trans_num.
                this.transform.GetChild(0).GetChild(2).gameObject.GetComponent<reward>().trans_num($"{GlobalMember.Global.Quest_Hubert[GlobalMember.Global.dorothyData.main_q_num].Quest_soul}");
                this.transform.GetChild(1).GetChild(0).gameObject.GetComponent<reward>().trans_image(GlobalMember.Global.Quest_Hubert[GlobalMember.Global.dorothyData.main_q_num].Quest_item_kind, GlobalMember.Global.Quest_Hubert[GlobalMember.Global.dorothyData.main_q_num].Quest_item_num);
                this.transform.GetChild(1).GetChild(1).gameObject.GetComponent<reward>().trans_text(GlobalMember.Global.Quest_Hubert[GlobalMember.Global.dorothyData.main_q_num].Quest_item_kind, GlobalMember.Global.Quest_Hubert[GlobalMember.Global.dorothyData.main_q_num].Quest_item_num);
                this.transform.GetChild(1).GetChild(2).gameObject.GetComponent<reward>().trans_num($"{GlobalMember.Global.Quest_Hubert[GlobalMember.Global.dorothyData.main_q_num].Quest_item_count}");
                // The same four fields shown in the panel are passed on to quest_success, in the
                // order soul, kind, number, count.
                this.transform.GetChild(2).gameObject.GetComponent<quest_success>().trans(GlobalMember.Global.Quest_Hubert[GlobalMember.Global.dorothyData.main_q_num].Quest_soul, GlobalMember.Global.Quest_Hubert[GlobalMember.Global.dorothyData.main_q_num].Quest_item_kind, GlobalMember.Global.Quest_Hubert[GlobalMember.Global.dorothyData.main_q_num].Quest_item_num, GlobalMember.Global.Quest_Hubert[GlobalMember.Global.dorothyData.main_q_num].Quest_item_count);
                break;
            case 2:
                this.transform.GetChild(1).gameObject.SetActive(false);
                // Salem's entry is chosen by the first sub-quest counter, sub_q_num[0]; Dustin,
                // William and Jade use indexes 1, 2 and 3.
                this.transform.GetChild(0).GetChild(2).gameObject.GetComponent<reward>().trans_num($"{GlobalMember.Global.Quest_Salem[GlobalMember.Global.dorothyData.sub_q_num[0]].Quest_soul}");
                // With no item shown, -1 is passed as the item kind and 0 for the item number and
                // count, so quest_success gets no item data from the table.
                this.transform.GetChild(2).gameObject.GetComponent<quest_success>().trans(GlobalMember.Global.Quest_Salem[GlobalMember.Global.dorothyData.sub_q_num[0]].Quest_soul, -1, 0, 0);
                break;
            case 3:
                this.transform.GetChild(0).GetChild(2).gameObject.GetComponent<reward>().trans_num($"{GlobalMember.Global.Quest_Dustin[GlobalMember.Global.dorothyData.sub_q_num[1]].Quest_soul}");
                this.transform.GetChild(1).GetChild(0).gameObject.GetComponent<reward>().trans_image(GlobalMember.Global.Quest_Dustin[GlobalMember.Global.dorothyData.sub_q_num[1]].Quest_item_kind, GlobalMember.Global.Quest_Dustin[GlobalMember.Global.dorothyData.sub_q_num[1]].Quest_item_num);
                this.transform.GetChild(1).GetChild(1).gameObject.GetComponent<reward>().trans_text(GlobalMember.Global.Quest_Dustin[GlobalMember.Global.dorothyData.sub_q_num[1]].Quest_item_kind, GlobalMember.Global.Quest_Dustin[GlobalMember.Global.dorothyData.sub_q_num[1]].Quest_item_num);
                this.transform.GetChild(1).GetChild(2).gameObject.GetComponent<reward>().trans_num($"{GlobalMember.Global.Quest_Dustin[GlobalMember.Global.dorothyData.sub_q_num[1]].Quest_item_count}");
                this.transform.GetChild(2).gameObject.GetComponent<quest_success>().trans(GlobalMember.Global.Quest_Dustin[GlobalMember.Global.dorothyData.sub_q_num[1]].Quest_soul, GlobalMember.Global.Quest_Dustin[GlobalMember.Global.dorothyData.sub_q_num[1]].Quest_item_kind, GlobalMember.Global.Quest_Dustin[GlobalMember.Global.dorothyData.sub_q_num[1]].Quest_item_num, GlobalMember.Global.Quest_Dustin[GlobalMember.Global.dorothyData.sub_q_num[1]].Quest_item_count);
                break;
            case 5:
                // Lowell shares the main quest counter with Hubert, but his table is offset by
                // four: main_q_num 4 reads Quest_Lowell[0], and main_q_num 6 reads
                // Quest_Lowell[2].
                this.transform.GetChild(0).GetChild(2).gameObject.GetComponent<reward>().trans_num($"{GlobalMember.Global.Quest_Lowell[GlobalMember.Global.dorothyData.main_q_num - 4].Quest_soul}");
                this.transform.GetChild(1).GetChild(0).gameObject.GetComponent<reward>().trans_image(GlobalMember.Global.Quest_Lowell[GlobalMember.Global.dorothyData.main_q_num - 4].Quest_item_kind, GlobalMember.Global.Quest_Lowell[GlobalMember.Global.dorothyData.main_q_num - 4].Quest_item_num);
                this.transform.GetChild(1).GetChild(1).gameObject.GetComponent<reward>().trans_text(GlobalMember.Global.Quest_Lowell[GlobalMember.Global.dorothyData.main_q_num - 4].Quest_item_kind, GlobalMember.Global.Quest_Lowell[GlobalMember.Global.dorothyData.main_q_num - 4].Quest_item_num);
                this.transform.GetChild(1).GetChild(2).gameObject.GetComponent<reward>().trans_num($"{GlobalMember.Global.Quest_Lowell[GlobalMember.Global.dorothyData.main_q_num - 4].Quest_item_count}");
                this.transform.GetChild(2).gameObject.GetComponent<quest_success>().trans(GlobalMember.Global.Quest_Lowell[GlobalMember.Global.dorothyData.main_q_num - 4].Quest_soul, GlobalMember.Global.Quest_Lowell[GlobalMember.Global.dorothyData.main_q_num - 4].Quest_item_kind, GlobalMember.Global.Quest_Lowell[GlobalMember.Global.dorothyData.main_q_num - 4].Quest_item_num, GlobalMember.Global.Quest_Lowell[GlobalMember.Global.dorothyData.main_q_num - 4].Quest_item_count);
                break;
            case 6:
                this.transform.GetChild(1).gameObject.SetActive(false);
                this.transform.GetChild(0).GetChild(2).gameObject.GetComponent<reward>().trans_num($"{GlobalMember.Global.Quest_William[GlobalMember.Global.dorothyData.sub_q_num[2]].Quest_soul}");
                this.transform.GetChild(2).gameObject.GetComponent<quest_success>().trans(GlobalMember.Global.Quest_William[GlobalMember.Global.dorothyData.sub_q_num[2]].Quest_soul, -1, 0, 0);
                break;
            case 7:
                // Jade follows the same full layout as Dustin, with her entry chosen by
                // sub_q_num[3].
                this.transform.GetChild(0).GetChild(2).gameObject.GetComponent<reward>().trans_num($"{GlobalMember.Global.Quest_Jade[GlobalMember.Global.dorothyData.sub_q_num[3]].Quest_soul}");
                this.transform.GetChild(1).GetChild(0).gameObject.GetComponent<reward>().trans_image(GlobalMember.Global.Quest_Jade[GlobalMember.Global.dorothyData.sub_q_num[3]].Quest_item_kind, GlobalMember.Global.Quest_Jade[GlobalMember.Global.dorothyData.sub_q_num[3]].Quest_item_num);
                this.transform.GetChild(1).GetChild(1).gameObject.GetComponent<reward>().trans_text(GlobalMember.Global.Quest_Jade[GlobalMember.Global.dorothyData.sub_q_num[3]].Quest_item_kind, GlobalMember.Global.Quest_Jade[GlobalMember.Global.dorothyData.sub_q_num[3]].Quest_item_num);
                this.transform.GetChild(1).GetChild(2).gameObject.GetComponent<reward>().trans_num($"{GlobalMember.Global.Quest_Jade[GlobalMember.Global.dorothyData.sub_q_num[3]].Quest_item_count}");
                this.transform.GetChild(2).gameObject.GetComponent<quest_success>().trans(GlobalMember.Global.Quest_Jade[GlobalMember.Global.dorothyData.sub_q_num[3]].Quest_soul, GlobalMember.Global.Quest_Jade[GlobalMember.Global.dorothyData.sub_q_num[3]].Quest_item_kind, GlobalMember.Global.Quest_Jade[GlobalMember.Global.dorothyData.sub_q_num[3]].Quest_item_num, GlobalMember.Global.Quest_Jade[GlobalMember.Global.dorothyData.sub_q_num[3]].Quest_item_count);
                break;
        }
    }
}
