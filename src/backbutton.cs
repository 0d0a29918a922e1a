/*
 * Handles the Escape key across scenes, using the shared balloon number to tell whether a popup is
 * open. With no popup, the scene decides the action: quit, close a world-map panel, return from
 * the world map to the last town, pause by setting the number to 3 and freezing time, or do
 * nothing. With a popup open, most scenes handle one layer per press, checking nested panels and
 * then the _etc_balloon entries in a fixed order so that the first active one wins. Only when none
 * is open do time and the number go back to normal. Balloon_manager then sees number 0 and hides
 * all its slots.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class backbutton : MonoBehaviour
{
    private bool backbool = false;
    /// <summary>
    /// Popups searched by index when Escape arrives while the shared number is nonzero; the first
    /// active entry in order is the one handled.
    /// </summary>
    public GameObject[] _etc_balloon = new GameObject[8];

    // Use this for initialization
    void Start()
    {
        // Requests 1280x720 fullscreen once, when this object starts.
        Screen.SetResolution(1280, 720, true);
    }

    // Update is called once per frame
    void Update()
    {
        // Update keeps running while Time.timeScale is 0, so Escape can still close popups and
        // resume after a pause.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Shared number 0 means no popup is open; any other value goes to the closing branch
            // below.
            if (GlobalMember.Global.balloon_num == 0) {
                switch (SceneManager.GetActiveScene().name) {
                    case "1_main":
                        // Escape on the main scene with no popup quits; Application.Quit has no
                        // effect inside the Editor.
                        Application.Quit();
                        break;
                    case "3_world_map":
                        // World-map children 7 and 8 close one per press, child 7 first; Escape
                        // leaves the map only when both are hidden.
                        if (transform.GetChild(7).gameObject.activeSelf)
                        {
                            transform.GetChild(7).gameObject.SetActive(false);
                        }
                        else if (transform.GetChild(8).gameObject.activeSelf)
                        {
                            transform.GetChild(8).gameObject.SetActive(false);
                        }
                        else
                        {
                            // These shared fields are written before LoadScene, so the town scene
                            // finds them set; last_town_num 0 picks Blue_village and any other
                            // value picks Emerald_city.
                            GlobalMember.Global.dorothy_next = new Vector3(-4, -2.05f, -0.3f);
                            GlobalMember.Global.camera_next = new Vector3(0, 0, -10);
                            GlobalMember.Global.dorothy_hor = 1;
                            GlobalMember.Global.map_num = 0;
                            GlobalMember.Global.map_start_bool = true;

                            if (GlobalMember.Global.last_town_num == 0) {
                                SceneManager.LoadScene("Blue_village");
                            } else {
                                SceneManager.LoadScene("Emerald_city");
                            }
                        }
                        break;
                    // Tutorial and castle-door scenes ignore Escape when no popup is open.
                    case "S_tutorial":
                        break;
                    // The prologue quits the application the same way the main scene does.
                    case "S_prologue":
                        Application.Quit();
                        break;
                    case "Blue_village":
                        // Freezing time and setting 3 enters the pause state; Balloon_manager then
                        // activates its slot 2, since values other than 0 and 2 show slot n-1.
                        Time.timeScale = 0.0f;
                        GlobalMember.Global.balloon_num = 3;
                        break;
                    case "Emerald_city":
                        Time.timeScale = 0.0f;
                        GlobalMember.Global.balloon_num = 3;
                        break;
                    case "S_castle_door":
                        break;
                    // Any scene not listed pauses the same way the towns do.
                    default:
                        Time.timeScale = 0.0f;
                        GlobalMember.Global.balloon_num = 3;
                        break;
                }                
            } else {
                switch (SceneManager.GetActiveScene().name) {
                    case "Blue_village":
                        // Inside popup 0 the checks run innermost first. Child 15 just hides, and
                        // child 13 or 6 calls BGM_trans(0) and closes the whole popup. Child 7
                        // toggles together with time: a press with no inner panel open shows child
                        // 7 and freezes time, and the next press hides it and resumes.
                        if (_etc_balloon[0].activeSelf) {
                            if (_etc_balloon[0].transform.GetChild(15).gameObject.activeSelf)
                            {
                                _etc_balloon[0].transform.GetChild(15).gameObject.SetActive(false);
                            }
                            else if (_etc_balloon[0].transform.GetChild(13).gameObject.activeSelf)
                            {
                                // BGM_trans(0) is called on the Camera_init found two levels up,
                                // so this object must stay parented under it.
                                transform.parent.parent.gameObject.GetComponent<Camera_init>().BGM_trans(0);
                                _etc_balloon[0].transform.GetChild(13).gameObject.SetActive(false);
                                // The whole popup is deactivated after its inner panel, so the
                                // next Escape falls through to the later checks.
                                _etc_balloon[0].SetActive(false);
                            }
                            else if (_etc_balloon[0].transform.GetChild(6).gameObject.activeSelf)
                            {
                                transform.parent.parent.gameObject.GetComponent<Camera_init>().BGM_trans(0);
                                _etc_balloon[0].transform.GetChild(6).gameObject.SetActive(false);
                                _etc_balloon[0].SetActive(false);
                            }
                            else if (_etc_balloon[0].transform.GetChild(7).gameObject.activeSelf)
                            {
                                // Hiding child 7 restores time scale 1, undoing the freeze applied
                                // when it was shown below.
                                _etc_balloon[0].transform.GetChild(7).gameObject.SetActive(false);
                                Time.timeScale = 1.0f;
                            }
                            else
                            {
                                // Reached when popup 0 is active but none of children 15, 13, 6 or
                                // 7 is, for example right after the popup opens.
                                _etc_balloon[0].transform.GetChild(7).gameObject.SetActive(true);
                                Time.timeScale = 0.0f;
                            }
                        } else if (_etc_balloon[1].activeSelf) {
                            // Popup 1 follows the same pattern: child 1 just hides, children 19,
                            // 11 and 20 call BGM_trans(0) and close the popup, and child 13
                            // toggles with time.
                            if (_etc_balloon[1].transform.GetChild(1).gameObject.activeSelf)
                            {
                                _etc_balloon[1].transform.GetChild(1).gameObject.SetActive(false);
                            }
                            else if (_etc_balloon[1].transform.GetChild(19).gameObject.activeSelf)
                            {
                                transform.parent.parent.gameObject.GetComponent<Camera_init>().BGM_trans(0);
                                _etc_balloon[1].transform.GetChild(19).gameObject.SetActive(false);
                                _etc_balloon[1].SetActive(false);
                            }
                            else if (_etc_balloon[1].transform.GetChild(11).gameObject.activeSelf)
                            {
                                transform.parent.parent.gameObject.GetComponent<Camera_init>().BGM_trans(0);
                                _etc_balloon[1].transform.GetChild(11).gameObject.SetActive(false);
                                _etc_balloon[1].SetActive(false);
                            }
                            else if (_etc_balloon[1].transform.GetChild(20).gameObject.activeSelf)
                            {
                                transform.parent.parent.gameObject.GetComponent<Camera_init>().BGM_trans(0);
                                _etc_balloon[1].transform.GetChild(20).gameObject.SetActive(false);
                                _etc_balloon[1].SetActive(false);
                            }
                            else if (_etc_balloon[1].transform.GetChild(13).gameObject.activeSelf)
                            {
                                // Child 13 pairs with time the same way child 7 does in popup 0.
                                _etc_balloon[1].transform.GetChild(13).gameObject.SetActive(false);
                                Time.timeScale = 1.0f;
                            }
                            else
                            {
                                _etc_balloon[1].transform.GetChild(13).gameObject.SetActive(true);
                                Time.timeScale = 0.0f;
                            }
                        } else if (_etc_balloon[2].activeSelf) {
                            // Popups 2 to 8 have no inner layers and close directly, lowest index
                            // first, one per press.
                            _etc_balloon[2].SetActive(false);
                        } else if (_etc_balloon[3].activeSelf) {
                            _etc_balloon[3].SetActive(false);
                        } else if (_etc_balloon[4].activeSelf) {
                            _etc_balloon[4].SetActive(false);
                        } else if (_etc_balloon[5].activeSelf) {
                            _etc_balloon[5].SetActive(false);
                        } else if (_etc_balloon[6].activeSelf) {
                            _etc_balloon[6].SetActive(false);
                        } else if (_etc_balloon[7].activeSelf) {
                            _etc_balloon[7].SetActive(false);
                        } else if (_etc_balloon[8].activeSelf) {
                            _etc_balloon[8].SetActive(false);
                        } else {
                            // When none of popups 0 to 8 is active, time resumes and the number
                            // goes back to 0 only outside an epic talk, with the number not 4, and
                            // with main_q_num 4 or main_q_state 1; otherwise Escape does nothing
                            // here.
                            if (!GlobalMember.Global.dorothyData.epic_talk_bool && GlobalMember.Global.balloon_num != 4) {
                                if (GlobalMember.Global.dorothyData.main_q_num == 4) {
                                    Time.timeScale = 1.0f;
                                    GlobalMember.Global.balloon_num = 0;
                                } else if (GlobalMember.Global.dorothyData.main_q_state == 1) {
                                    Time.timeScale = 1.0f;
                                    GlobalMember.Global.balloon_num = 0;
                                }
                            }
                        }
                        break;
                    // Emerald_city repeats the Blue_village handling for popups 0 to 8; only the
                    // final resume condition differs.
                    case "Emerald_city":
                        if (_etc_balloon[0].activeSelf) {
                            if (_etc_balloon[0].transform.GetChild(15).gameObject.activeSelf)
                            {
                                _etc_balloon[0].transform.GetChild(15).gameObject.SetActive(false);
                            }
                            else if (_etc_balloon[0].transform.GetChild(13).gameObject.activeSelf)
                            {
                                transform.parent.parent.gameObject.GetComponent<Camera_init>().BGM_trans(0);
                                _etc_balloon[0].transform.GetChild(13).gameObject.SetActive(false);
                                _etc_balloon[0].SetActive(false);
                            }
                            else if (_etc_balloon[0].transform.GetChild(6).gameObject.activeSelf)
                            {
                                transform.parent.parent.gameObject.GetComponent<Camera_init>().BGM_trans(0);
                                _etc_balloon[0].transform.GetChild(6).gameObject.SetActive(false);
                                _etc_balloon[0].SetActive(false);
                            }
                            else if (_etc_balloon[0].transform.GetChild(7).gameObject.activeSelf)
                            {
                                _etc_balloon[0].transform.GetChild(7).gameObject.SetActive(false);
                                Time.timeScale = 1.0f;
                            }
                            else
                            {
                                _etc_balloon[0].transform.GetChild(7).gameObject.SetActive(true);
                                Time.timeScale = 0.0f;
                            }
                        } else if (_etc_balloon[1].activeSelf) {
                            if (_etc_balloon[1].transform.GetChild(1).gameObject.activeSelf)
                            {
                                _etc_balloon[1].transform.GetChild(1).gameObject.SetActive(false);
                            }
                            else if (_etc_balloon[1].transform.GetChild(19).gameObject.activeSelf)
                            {
                                transform.parent.parent.gameObject.GetComponent<Camera_init>().BGM_trans(0);
                                _etc_balloon[1].transform.GetChild(19).gameObject.SetActive(false);
                                _etc_balloon[1].SetActive(false);
                            }
                            else if (_etc_balloon[1].transform.GetChild(11).gameObject.activeSelf)
                            {
                                transform.parent.parent.gameObject.GetComponent<Camera_init>().BGM_trans(0);
                                _etc_balloon[1].transform.GetChild(11).gameObject.SetActive(false);
                                _etc_balloon[1].SetActive(false);
                            }
                            else if (_etc_balloon[1].transform.GetChild(20).gameObject.activeSelf)
                            {
                                transform.parent.parent.gameObject.GetComponent<Camera_init>().BGM_trans(0);
                                _etc_balloon[1].transform.GetChild(20).gameObject.SetActive(false);
                                _etc_balloon[1].SetActive(false);
                            }
                            else if (_etc_balloon[1].transform.GetChild(13).gameObject.activeSelf)
                            {
                                _etc_balloon[1].transform.GetChild(13).gameObject.SetActive(false);
                                Time.timeScale = 1.0f;
                            }
                            else
                            {
                                _etc_balloon[1].transform.GetChild(13).gameObject.SetActive(true);
                                Time.timeScale = 0.0f;
                            }
                        } else if (_etc_balloon[2].activeSelf) {
                            _etc_balloon[2].SetActive(false);
                        } else if (_etc_balloon[3].activeSelf) {
                            _etc_balloon[3].SetActive(false);
                        } else if (_etc_balloon[4].activeSelf) {
                            _etc_balloon[4].SetActive(false);
                        } else if (_etc_balloon[5].activeSelf) {
                            _etc_balloon[5].SetActive(false);
                        } else if (_etc_balloon[6].activeSelf) {
                            _etc_balloon[6].SetActive(false);
                        } else if (_etc_balloon[7].activeSelf) {
                            _etc_balloon[7].SetActive(false);
                        } else if (_etc_balloon[8].activeSelf) {
                            _etc_balloon[8].SetActive(false);
                        } else {
                            // Unlike Blue_village there is no main_q_num 4 case: resuming requires
                            // main_q_state 1, no epic talk and a number other than 4.
                            if (!GlobalMember.Global.dorothyData.epic_talk_bool && GlobalMember.Global.balloon_num != 4 && GlobalMember.Global.dorothyData.main_q_state == 1) {
                                Time.timeScale = 1.0f;
                                GlobalMember.Global.balloon_num = 0;
                            }
                        }
                        break;
                    // Open popups in these two scenes are left alone by Escape.
                    case "S_castle_door":
                        break;
                    case "S_tutorial":
                        break;
                    default :
                        // Other scenes check only popups 0 to 4 and close the first active one.
                        // When none is open, time resumes and the number is cleared with no quest
                        // checks, so a value of 4 is cleared here too.
                        if (_etc_balloon[0].activeSelf) {
                            _etc_balloon[0].SetActive(false);
                        } else if (_etc_balloon[1].activeSelf) {
                            _etc_balloon[1].SetActive(false);
                        } else if (_etc_balloon[2].activeSelf) {
                            _etc_balloon[2].SetActive(false);
                        } else if (_etc_balloon[3].activeSelf) {
                            _etc_balloon[3].SetActive(false);
                        } else if (_etc_balloon[4].activeSelf) {
                            _etc_balloon[4].SetActive(false);
                        } else {
                            // Number 0 makes Balloon_manager hide every slot on its next Update.
                            Time.timeScale = 1.0f;
                            GlobalMember.Global.balloon_num = 0;
                        }
                        break;
                }
            }
        }
    }
}
