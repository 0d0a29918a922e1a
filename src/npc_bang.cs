using UnityEngine;

/// <summary>
/// The "!" marks over the town NPCs. Each child is the mark of one NPC and carries that NPC's object
/// name (chief, trainer, smith, mayor, trainer_e, soilder). A mark shows while the NPC has a quest to
/// offer (state 0, quests not used up) or one to hand in (state 2).
/// </summary>
public class npc_bang : MonoBehaviour
{
    void Start()
    {
        bang_init();
    }

    public void bang_init()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            bool bang = false;
            switch (transform.GetChild(i).name)
            {
                // Hubert gives main quests 0 to 3, Lowell main quest 4; the thresholds match
                // Balloon_state.quest_state_trans.
                case "chief":
                    bang = GlobalMember.Global.dorothyData.main_q_num < 4 && GlobalMember.Global.dorothyData.main_q_state != 1;
                    break;
                case "mayor":
                    bang = GlobalMember.Global.dorothyData.main_q_num == 4 && GlobalMember.Global.dorothyData.main_q_state != 1;
                    break;
                case "trainer":
                    bang = sub_bang(0, 3);
                    break;
                case "smith":
                    bang = sub_bang(1, 3);
                    break;
                case "trainer_e":
                    bang = sub_bang(2, 0);
                    break;
                case "soilder":
                    bang = sub_bang(3, 0);
                    break;
            }
            transform.GetChild(i).gameObject.SetActive(bang);
        }
    }

    /// <summary>
    /// last is the last quest number slot k offers.
    /// </summary>
    bool sub_bang(int k, int last)
    {
        if (GlobalMember.Global.dorothyData.sub_q_state[k] == 2)
        {
            return true;
        }
        return GlobalMember.Global.dorothyData.sub_q_state[k] == 0 && GlobalMember.Global.dorothyData.sub_q_num[k] <= last;
    }
}
