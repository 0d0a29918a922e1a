/*
 * Handles a press on the balloon's skip or accept button. Outside story mode, or in story talk
 * after advancing through text_init, it just hides itself. In quest talk it normally advances and
 * counts the press in quest_int. Once quest_int is 1, it accepts instead. For NPCs 1 and 5 this
 * sets main_q_state to 1, refreshes the NPC markers and quest list, saves, and advances. For other
 * NPCs only the button named accept acts, on the NPC's sub-quest slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class text_skip : MonoBehaviour
{
    public GameObject _text, _quest_manager, _bang_manager, _GM, _hint_balloon;

    private void OnMouseDown()
    {
        if (GlobalMember.Global.story_bool)
        {
            if (_text.GetComponent<text_reader>().quest_bool)
            {
                if (_text.GetComponent<text_reader>().quest_int == 1)
                {
                    if (GlobalMember.Global.npc_num == 1 || GlobalMember.Global.npc_num == 5)
                    {
                        GlobalMember.Global.dorothyData.main_q_state = 1;

                        GlobalMember.Global.balloon_num = 0;

                        transform.parent.GetChild(10).gameObject.SetActive(true);

                        _bang_manager.GetComponent<npc_bang>().bang_init();
                        _quest_manager.GetComponent<quest_manager>().Quest_init();
                        _GM.GetComponent<GM>().SaveData();

                        _text.GetComponent<text_reader>().text_init();

                        // The hint balloon appears once per datanum, remembered by a PlayerPrefs
                        // key; for example, datanum 2 uses "hint_balloon_2".
                        if (!PlayerPrefs.HasKey("hint_balloon_" + string.Format("{0}", GlobalMember.Global.datanum)))
                        {
                            PlayerPrefs.SetInt("hint_balloon_" + string.Format("{0}", GlobalMember.Global.datanum), 1);
                            _hint_balloon.SetActive(true);
                            _hint_balloon.transform.localPosition = new Vector3(4.2f, 2.71f, 6.5f);
                        }
                    }
                    else if (name == "accept")
                    {
                        // The talk page's accept button starts the sub-quest (NPC 2, 3, 6, 7: slot 0 to 3).
                        int k = GlobalMember.Global.npc_num < 4 ? GlobalMember.Global.npc_num - 2 : GlobalMember.Global.npc_num - 4;
                        GlobalMember.Global.dorothyData.sub_q_state[k] = 1;
                        GlobalMember.Global.dorothyData.sub_q_ing[k] = 0;
                        _bang_manager.GetComponent<npc_bang>().bang_init();
                        _quest_manager.GetComponent<quest_manager>().Quest_init();
                        _GM.GetComponent<GM>().SaveData();
                    }
                }
                else
                {
                    // Advances first, then counts the press. At quest_int 1 a sub-quest NPC's skip
                    // only hides; its accept button starts the quest above.
                    _text.GetComponent<text_reader>().text_init();
                    _text.GetComponent<text_reader>().quest_int += 1;
                }
            }
            else
            {
                _text.GetComponent<text_reader>().text_init();
            }

            // The button hides itself after every press, so textmove has to turn it on again for
            // the next page.
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(false);
        }

    }
}
