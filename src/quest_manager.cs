using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Quest tracker. Child 0 is the main quest line, children 1 to 4 the sub-quest slots 0 to 3
/// (Salem, Dustin, William, Jade). A line shows only while its quest is taken (state 1) or done
/// (state 2); sub-quest lines add the kill count against Quest_num.
/// </summary>
public class quest_manager : MonoBehaviour
{
    void Start()
    {
        Quest_init();
    }

    public void Quest_init()
    {
        if (GlobalMember.Global.dorothyData.main_q_state == 0)
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(true);
            // Main quests 0 to 3 are Hubert's; Lowell's table starts at main quest 4.
            if (GlobalMember.Global.dorothyData.main_q_num < 4)
            {
                transform.GetChild(0).gameObject.GetComponent<TextMesh>().text = GlobalMember.Global.Quest_Hubert[GlobalMember.Global.dorothyData.main_q_num].Quest_text;
            }
            else
            {
                transform.GetChild(0).gameObject.GetComponent<TextMesh>().text = GlobalMember.Global.Quest_Lowell[GlobalMember.Global.dorothyData.main_q_num - 4].Quest_text;
            }
        }

        sub_line(0, GlobalMember.Global.Quest_Salem);
        sub_line(1, GlobalMember.Global.Quest_Dustin);
        sub_line(2, GlobalMember.Global.Quest_William);
        sub_line(3, GlobalMember.Global.Quest_Jade);
    }

    void sub_line(int k, List<Quest_Npc> quest)
    {
        if (GlobalMember.Global.dorothyData.sub_q_state[k] == 0)
        {
            transform.GetChild(k + 1).gameObject.SetActive(false);
        }
        else
        {
            transform.GetChild(k + 1).gameObject.SetActive(true);
            transform.GetChild(k + 1).gameObject.GetComponent<TextMesh>().text = quest[GlobalMember.Global.dorothyData.sub_q_num[k]].Quest_text + " "
                + GlobalMember.Global.dorothyData.sub_q_ing[k] + "/" + quest[GlobalMember.Global.dorothyData.sub_q_num[k]].Quest_num;
        }
    }
}
