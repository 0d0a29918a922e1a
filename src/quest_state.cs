using UnityEngine;

/// <summary>
/// Quest entry of the NPC menu (_select child 5). Its children 0, 1 and 2 are the looks for a quest
/// on offer, taken and ready to hand in; the one matching the state of Global.npc_num's quest shows.
/// NPCs without quests show none.
/// </summary>
public class quest_state : MonoBehaviour
{
    public GameObject _talk_balloon;

    private int state = -1;

    public void quest_state_trans()
    {
        state = -1;
        switch (GlobalMember.Global.npc_num)
        {
            case 1:
            case 5:
                state = GlobalMember.Global.dorothyData.main_q_state;
                break;
            case 2:
                state = GlobalMember.Global.dorothyData.sub_q_state[0];
                break;
            case 3:
                state = GlobalMember.Global.dorothyData.sub_q_state[1];
                break;
            case 6:
                state = GlobalMember.Global.dorothyData.sub_q_state[2];
                break;
            case 7:
                state = GlobalMember.Global.dorothyData.sub_q_state[3];
                break;
        }

        for (int i = 0; i < 3; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == state);
        }
    }

    /// <summary>
    /// A tap opens the quest talk of an NPC that has quests.
    /// </summary>
    private void OnMouseDown()
    {
        if (state != -1)
        {
            _talk_balloon.GetComponent<talk_balloon>().talk_quest(GlobalMember.Global.npc_num);
        }
    }
}
