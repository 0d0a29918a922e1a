/*
 * Drives one popup object whose GameObject name picks its kind, and refreshes that kind's contents
 * each time the object is re-enabled. Awake turns the name into a kind number. The first OnEnable
 * is skipped and Start then deactivates the object, so the refresh runs only on later activations.
 * Talk, item and die popups call into components at fixed child indexes, while the pause and
 * minimap kinds do nothing. The public quest_state_trans moves two entries under _select forward
 * or back in depth, based on the current NPC and that NPC's quest progress in the shared save
 * data.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Balloon_state : MonoBehaviour
{
    /// <summary>
    /// Children 0 and 5 of this menu are moved by quest_state_trans; in the two town scenes child 5
    /// must carry a quest_state component.
    /// </summary>
    public Transform _select;
    public Transform _icon_select;
    public Transform _item_inven_select;
    public GameObject _item_infor;
    public Transform _soul;

    private int balloon_num;
    private int old_balloon_num;
    /// <summary>
    /// Popup kind set in Awake from the object name; a name not listed leaves 0, so OnEnable
    /// matches no case.
    /// </summary>
    private int obnum;
    /// <summary>
    /// Stays true until Start has run once; it makes OnEnable skip the activation that comes with
    /// scene load.
    /// </summary>
    private bool first_bool = true;

    private void Awake() {
        balloon_num = 0;
        old_balloon_num = -1;

        switch(this.name) {
            case "talk_balloon":
                obnum = 1;
                break;
            case "item_balloon":
                obnum = 2;
                break;
            case "pause_balloon":
                obnum = 3;
                break;
            case "die_balloon":
                obnum = 4;
                break;
            case "MiniMap_balloon":
                obnum = 5;
                break;
        }
    }

    private void OnEnable() {
        // Skipped on the first enable, which for an object active at load comes before Start hides
        // it.
        if (first_bool) {

        } else {
            switch (obnum) {
                case 1:
                    // With tutorial 0, only the text reader on child 1/0/0 is started; any other
                    // value resets the popup's panels, quest markers and selector positions
                    // instead.
                    if (GlobalMember.Global.dorothyData.tutorial == 0) {
                        this.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.GetComponent<text_reader>().go();
                    } else {
                        for (int i=1; i<6; i++) {
                            this.transform.GetChild(i).gameObject.SetActive(false);
                        }

                        this.transform.GetChild(1).gameObject.SetActive(true);
                        this.transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
                        this.transform.GetChild(1).GetChild(2).gameObject.SetActive(false);

                        // quest_state on _select child 5 is refreshed only in these two scenes,
                        // and this happens before quest_state_trans positions it.
                        if (SceneManager.GetActiveScene().name == "Blue_village" || SceneManager.GetActiveScene().name == "Emerald_city") {
                            _select.GetChild(5).gameObject.GetComponent<quest_state>().quest_state_trans();
                        }

                        quest_state_trans();

                        _item_infor.SetActive(false);
                        // Selector and soul cursor go back to fixed local positions, so each
                        // opening starts from the same spot wherever they were left.
                        _icon_select.localPosition = new Vector3(-1.29f, 0, -0.02f);
                        _item_inven_select.localPosition = new Vector3(-1.38f, 1.38f, -0.1f);
                        _soul.localPosition = new Vector3(-1f, -0.6f, -1.5f);
                    }
                    break;
                case 2:
                    // sword_insert runs first, then the cursor under child 1/0/4 is reset and the
                    // six my_status children of child 3 refresh.
                    this.transform.GetChild(1).GetChild(1).gameObject.GetComponent<item_manager>().sword_insert();
                    this.transform.GetChild(1).GetChild(0).GetChild(4).transform.localPosition = new Vector3(-1.29f, 0, -0.02f);

                    for (int i=0; i<6; i++) {
                        this.transform.GetChild(3).GetChild(i).gameObject.GetComponent<my_status>().trans_status();
                    }
                    break;
                case 3:
                    break;
                case 4:
                    // save_bool picks the retry image index: 1 when true, 0 when false.
                    if (GlobalMember.Global.save_bool) {
                        this.transform.GetChild(1).GetChild(0).gameObject.GetComponent<die_retry_image>().trans(1);
                    } else {
                        this.transform.GetChild(1).GetChild(0).gameObject.GetComponent<die_retry_image>().trans(0);
                    }
                    break;
                case 5:
                    break;
            }
        }
    }

    void Start()
    {
        if (first_bool) {
            first_bool = false;
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only the z component differs between branches: 1 when the current NPC's quest counter passes
    /// its threshold, -0.01 otherwise, with x and y fixed.
    /// </summary>
    public void quest_state_trans() {
        // Example: npc_num 2 with sub_q_num[0] of 4 passes the >3 test and puts children 0 and 5
        // at z 1, while 3 puts both at -0.01. NPC 5 tests main_q_num >4, and NPCs 6 and 7 test >0.
        switch (GlobalMember.Global.npc_num) {
            case 1 :
                if (GlobalMember.Global.dorothyData.main_q_num > 3) {
                    _select.GetChild(0).transform.localPosition = new Vector3(-2.5f, 0, 1);
                    _select.GetChild(5).transform.localPosition = new Vector3(-3.3f, 0.18f, 1);
                } else {
                    _select.GetChild(0).transform.localPosition = new Vector3(-2.5f, 0, -0.01f);
                    _select.GetChild(5).transform.localPosition = new Vector3(-3.3f, 0.18f, -0.01f);
                }
                break;
            case 2 :
                if (GlobalMember.Global.dorothyData.sub_q_num[0] > 3) {
                    _select.GetChild(0).transform.localPosition = new Vector3(-2.5f, 0, 1);
                    _select.GetChild(5).transform.localPosition = new Vector3(-3.3f, 0.18f, 1);
                } else {
                    _select.GetChild(0).transform.localPosition = new Vector3(-2.5f, 0, -0.01f);
                    _select.GetChild(5).transform.localPosition = new Vector3(-3.3f, 0.18f, -0.01f);
                }
                break;
            case 3 :
                if (GlobalMember.Global.dorothyData.sub_q_num[1] > 3) {
                    _select.GetChild(0).transform.localPosition = new Vector3(-2.5f, 0, 1);
                    _select.GetChild(5).transform.localPosition = new Vector3(-3.3f, 0.18f, 1);
                } else {
                    _select.GetChild(0).transform.localPosition = new Vector3(-2.5f, 0, -0.01f);
                    _select.GetChild(5).transform.localPosition = new Vector3(-3.3f, 0.18f, -0.01f);
                }
                break;
            // NPC 4 has no condition and moves only child 0, leaving child 5 where it was.
            case 4:
                _select.GetChild(0).transform.localPosition = new Vector3(-2.5f, 0, 1);
                break;
            case 5:
                if (GlobalMember.Global.dorothyData.main_q_num > 4) {
                    _select.GetChild(0).transform.localPosition = new Vector3(-2.5f, 0, 1);
                    _select.GetChild(5).transform.localPosition = new Vector3(-3.3f, 0.18f, 1);
                } else {
                    _select.GetChild(0).transform.localPosition = new Vector3(-2.5f, 0, -0.01f);
                    _select.GetChild(5).transform.localPosition = new Vector3(-3.3f, 0.18f, -0.01f);
                }
                break;
            case 6 :
                if (GlobalMember.Global.dorothyData.sub_q_num[2] > 0) {
                    _select.GetChild(0).transform.localPosition = new Vector3(-2.5f, 0, 1);
                    _select.GetChild(5).transform.localPosition = new Vector3(-3.3f, 0.18f, 1);
                } else {
                    _select.GetChild(0).transform.localPosition = new Vector3(-2.5f, 0, -0.01f);
                    _select.GetChild(5).transform.localPosition = new Vector3(-3.3f, 0.18f, -0.01f);
                }
                break;
            case 7:
                if (GlobalMember.Global.dorothyData.sub_q_num[3] > 0) {
                    _select.GetChild(0).transform.localPosition = new Vector3(-2.5f, 0, 1);
                    _select.GetChild(5).transform.localPosition = new Vector3(-3.3f, 0.18f, 1);
                } else {
                    _select.GetChild(0).transform.localPosition = new Vector3(-2.5f, 0, -0.01f);
                    _select.GetChild(5).transform.localPosition = new Vector3(-3.3f, 0.18f, -0.01f);
                }
                break;
            // Any other npc_num puts child 0 at -0.01 and leaves child 5 untouched.
            default :
                _select.GetChild(0).transform.localPosition = new Vector3(-2.5f, 0, -0.01f);
                break;
        }
    }
}
