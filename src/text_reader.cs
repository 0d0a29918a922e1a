/*
 * Types dialogue text one character at a time into the talk balloon. A list of up to 11 pages is
 * filled from the story table by epic_talk, from an NPC's quest entry by Quest, or from the story
 * table at Awake in the tutorial scene. The textmove coroutine reveals the current page, and go
 * restarts it. text_init and text_tutorial move to the next page. On the last page of a story
 * talk, text_init instead advances Dorothy's saved talk number, saves through GM, and closes the
 * talk or changes scene. quest_bool marks quest talk, and text_skip raises quest_int after each
 * advance in that mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class text_reader : MonoBehaviour
{
    TextMesh textmesh;

    /// <summary>
    /// These are scene objects assigned in the inspector, except _Dorothy, which Awake overwrites
    /// by looking up the object named "Dorothy".
    /// </summary>
    public GameObject _ui_black, _item_balloon, _Dorothy, _skip, _finger, _Dorothy_state, _GM, _talk_boss;
    public Transform _select;

    /// <summary>
    /// Holds the current page's characters. Each page load replaces it with a fresh array of
    /// exactly that page's length, so the initial 150 slots matter only until the first load.
    /// </summary>
    public char[] textc = new char[150];
    string text;

    /// <summary>
    /// charnum is how many characters of page textnum are on screen. textnum indexes both
    /// event_texts and event_textLength.
    /// </summary>
    int charnum, textnum;

    float typingspeed;

    int talk_num;

    /// <summary>
    /// Set by Quest and cleared by epic_talk. It changes how text_init advances and when textmove
    /// offers the skip button.
    /// </summary>
    public bool quest_bool;
    /// <summary>
    /// Quest resets this to 0, and text_skip raises it. At 1, with an NPC other than 1 or 5, the
    /// end of a page shows a different balloon child in place of skip.
    /// </summary>
    public int quest_int;

    /// <summary>
    /// Page lengths are cached here so textmove can compare charnum against them. They must be
    /// recomputed whenever event_texts changes, as Awake, epic_talk and Quest each do.
    /// </summary>
    int[] event_textLength = new int[11];
    /// <summary>
    /// Eleven pages, matching the second index read from epic_talk. They start as empty strings so
    /// Length works on any page a talk leaves unfilled.
    /// </summary>
    string[] event_texts = { "", "", "", "", "", "", "", "", "", "", "" };

    private void Awake()
    {
        textmesh = this.gameObject.GetComponent<TextMesh>();

        _Dorothy = GameObject.Find("Dorothy");

        typingspeed = 0.03f;

        quest_bool = false;

        // Only the tutorial scene loads a talk here. The row used is the saved epic_talk_num, so
        // the talk depends on saved progress. In other scenes the pages stay empty until epic_talk
        // or Quest fills them.
        if (SceneManager.GetActiveScene().name == "S_tutorial")
        {
            for (int j = 0; j < 11; j++)
            {
                // Null entries in the table are skipped, so that slot keeps whatever text it held
                // before (empty at first).
                if (GlobalMember.Global.epic_talk[GlobalMember.Global.dorothyData.epic_talk_num, j] != null)
                {
                    event_texts[j] = GlobalMember.Global.epic_talk[GlobalMember.Global.dorothyData.epic_talk_num, j];
                }
            }


            for (int i = 0; i < 11; i++)
            {
                event_textLength[i] = event_texts[i].Length;
            }

            textnum = 0;
            charnum = 0;

            // Page 0 is prepared but not typed; nothing appears until go is called.
            textc = event_texts[textnum].ToCharArray();
        }
    }

    //다음으로 넘어가는 버튼
    public void text_init()
    {
        
        GlobalMember.Global.story_bool = true;

        // In quest talk the page simply advances with no last-page check. The end of a quest talk
        // is handled by textmove's end-of-page step and by text_skip.
        if (quest_bool)
        {
            charnum = 0;
            textnum++;

            textc = event_texts[textnum].ToCharArray();

            go();
        }
        else
        {
            // Each story talk has its own last page index, for example 10 for talk 0, 5 for talk 1
            // and 4 for talk 2. Before that page, the next page is loaded and typed. On it, the
            // talk number changes and SaveData runs before any coroutine or scene change starts,
            // so the new number is stored.
            switch (GlobalMember.Global.dorothyData.epic_talk_num)
            {
                case 0:
                    // Page 8 of talk 0 does not advance. It sets balloon_num to 2 and shows the
                    // finger, and text_tutorial can then step on, since it has no such checks.
                    if (textnum == 8)
                    {
                        GlobalMember.Global.balloon_num = 2;
                        _finger.SetActive(true);
                    }
                    else if (textnum == 10)
                    {
                        // The tutorial ends: the slot goes on to talk 1 with the chief in Blue_village.
                        GlobalMember.Global.dorothyData.tutorial = 1;
                        GlobalMember.Global.dorothyData.epic_talk_num = 1;
                        GlobalMember.Global.dorothyData.epic_talk_bool = true;

                        _GM.GetComponent<GM>().SaveData();

                        // textend waits one second before calling talk_end, so the fade started
                        // just below is already under way when the talk closes.
                        StartCoroutine("textend");

                        _ui_black.SetActive(true);
                        GlobalMember.Global.stage_num = 0;
                        GlobalMember.Global.map_start_bool = true;
                        GlobalMember.Global.next_scene_name.Remove(0, GlobalMember.Global.next_scene_name.Length);
                        GlobalMember.Global.next_scene_name.Append("Blue_village");
                        _ui_black.GetComponent<start_black>().go();
                    }
                    else
                    {
                        charnum = 0;
                        textnum++;

                        textc = event_texts[textnum].ToCharArray();

                        go();
                    }
                    break;
                case 1:
                    // Talk 1 ends on page index 5. It does not start textend; instead it moves the
                    // finger pointer to a fixed spot and leaves the balloon open.
                    if (textnum == 5)
                    {
                        _skip.SetActive(false);

                        GlobalMember.Global.dorothyData.epic_talk_num++;
                        GlobalMember.Global.dorothyData.epic_talk_bool = false;

                        _GM.GetComponent<GM>().SaveData();

                        // Talks 1, 2, 3, 4 and 7 all reset the selection marker to this same local
                        // position when they end.
                        _select.localPosition = new Vector3(-2.5f, -3.05f, -0.6f);

                        _finger.SetActive(true);
                        _finger.transform.localPosition = new Vector3(-4.8f, -3.8f, 6.5f);
                    }
                    else
                    {
                        charnum = 0;
                        textnum++;

                        textc = event_texts[textnum].ToCharArray();

                        go();
                    }
                    break;
                case 2:
                    // Talk 2 ends on page index 4 and closes through textend, with no pointer
                    // shown.
                    if (textnum == 4)
                    {
                        _skip.SetActive(false);

                        GlobalMember.Global.dorothyData.epic_talk_num += 1;
                        GlobalMember.Global.dorothyData.epic_talk_bool = false;

                        _GM.GetComponent<GM>().SaveData();

                        _select.localPosition = new Vector3(-2.5f, -3.05f, -0.6f);

                        StartCoroutine("textend");
                    }
                    else
                    {
                        charnum = 0;
                        textnum++;

                        textc = event_texts[textnum].ToCharArray();

                        go();
                    }
                    break;
                case 3:
                    // Talk 3 leaves epic_talk_bool as it was. Talks 1, 2, 4, 5 and 7 clear it, and
                    // talks 0 and 6 set it.
                    if (textnum == 7)
                    {
                        _skip.SetActive(false);

                        GlobalMember.Global.dorothyData.epic_talk_num++;

                        _select.localPosition = new Vector3(-2.5f, -3.05f, -0.6f);

                        _GM.GetComponent<GM>().SaveData();

                        StartCoroutine("textend");
                    }
                    else
                    {
                        charnum = 0;
                        textnum++;

                        textc = event_texts[textnum].ToCharArray();

                        go();
                    }
                    break;
                case 4:
                    if (textnum == 4)
                    {
                        _skip.SetActive(false);

                        GlobalMember.Global.dorothyData.epic_talk_num++;
                        GlobalMember.Global.dorothyData.epic_talk_bool = false;
                        // Talk 4 also stores special_scene_num 1 before the save, so the value is
                        // written with the new talk number.
                        GlobalMember.Global.dorothyData.special_scene_num = 1;

                        _GM.GetComponent<GM>().SaveData();

                        _select.localPosition = new Vector3(-2.5f, -3.05f, -0.6f);

                        _finger.SetActive(true);
                        _finger.transform.localPosition = new Vector3(-4.8f, -3.8f, 6.5f);
                    }
                    else
                    {
                        charnum = 0;
                        textnum++;

                        textc = event_texts[textnum].ToCharArray();

                        go();
                    }
                    break;
                case 5:
                    if (textnum == 5)
                    {
                        _skip.SetActive(false);

                        GlobalMember.Global.dorothyData.epic_talk_num++;
                        GlobalMember.Global.dorothyData.epic_talk_bool = false;

                        _GM.GetComponent<GM>().SaveData();

                        StartCoroutine("textend");

                        // Talk 5 ends by starting the boss cinematic. textend closes the talk one
                        // second later, while the boss appears.
                        boss_go();

                    }
                    else
                    {
                        charnum = 0;
                        textnum++;

                        textc = event_texts[textnum].ToCharArray();

                        go();
                    }
                    break;
                case 6:
                    // Talk 6 ends the area. HP and SP are restored, the run state is reset, and
                    // the fade to Emerald_city begins, where the set flag starts talk 7.
                    if (textnum == 10)
                    {
                        _skip.SetActive(false);

                        GlobalMember.Global.dorothyData.epic_talk_num++;
                        GlobalMember.Global.dorothyData.epic_talk_bool = true;

                        _GM.GetComponent<GM>().SaveData();

                        StartCoroutine("textend");

                        // WaitForSeconds in textend runs on scaled time, so textend's one-second
                        // wait would not finish while the time scale is 0.
                        Time.timeScale = 1;

                        _GM.GetComponent<GM>().SaveData();

                        // HP and SP are filled to PlayerController's current maximums and written
                        // to the globals before the scene change.
                        GlobalMember.Global.hp = _Dorothy.GetComponent<PlayerController>().MaxHp;
                        GlobalMember.Global.sp = _Dorothy.GetComponent<PlayerController>().MaxSp;

                        _ui_black.SetActive(true);

                        GlobalMember.Global.balloon_num = 0;
                        GlobalMember.Global.stage_num = 5;
                        GlobalMember.Global.map_num = 0;
                        GlobalMember.Global.dorothy_next = new Vector3(-4f, -2.05f, -0.3f);
                        GlobalMember.Global.camera_next = new Vector3(0f, 0f, -10f);
                        GlobalMember.Global.dorothy_hor = 1;
                        GlobalMember.Global.open_door_num = 0;
                        GlobalMember.Global.key_num = 0;

                        GlobalMember.Global.boss_key = false;
                        GlobalMember.Global.key = false;

                        GlobalMember.Global.boss_key_bool = false;
                        GlobalMember.Global.boss_door_bool = false;

                        GlobalMember.Global.map_start_bool = true;
                        GlobalMember.Global.save_bool = false; 

                        GlobalMember.Global.potion_num = 3;


                        GlobalMember.Global.next_scene_name.Remove(0, GlobalMember.Global.next_scene_name.Length);
                        GlobalMember.Global.next_scene_name.Append("Emerald_city");

                        _ui_black.GetComponent<start_black>().go();
                    }
                    else
                    {
                        charnum = 0;
                        textnum++;

                        textc = event_texts[textnum].ToCharArray();

                        go();
                    }
                    break;
                case 7:
                    // Talk 7 ends on page index 5, like talk 1, but it closes through textend
                    // instead of showing the pointer.
                    if (textnum == 5)
                    {
                        _skip.SetActive(false);

                        GlobalMember.Global.dorothyData.epic_talk_num+=1;
                        GlobalMember.Global.dorothyData.epic_talk_bool = false;

                        _GM.GetComponent<GM>().SaveData();

                        _select.localPosition = new Vector3(-2.5f, -3.05f, -0.6f);

                        StartCoroutine("textend");
                    }
                    else
                    {
                        charnum = 0;
                        textnum++;

                        textc = event_texts[textnum].ToCharArray();

                        go();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Starts the cinematic on the GM object and makes the boss held by _talk_boss appear. Talk 5
    /// calls it on its last page.
    /// </summary>
    public void boss_go()
    {
        _GM.GetComponent<cinematic_manager>().cinematic_go();

        //보스 등장
        _talk_boss.GetComponent<Boss_AI>().appear();
    }

    /// <summary>
    /// Advances one page unconditionally, with none of text_init's end-of-talk handling. It
    /// therefore moves on even at page 8 or 10 of talk 0, where text_init stops.
    /// </summary>
    public void text_tutorial()
    {
        GlobalMember.Global.story_bool = true;

        charnum = 0;
        textnum++;

        textc = event_texts[textnum].ToCharArray();

        go();

    }

    /// <summary>
    /// Waits one second of scaled time, then ends the talk on PlayerController and clears
    /// balloon_num. It shows child 10 of the great-grandparent, the same object that epic_talk and
    /// some Quest branches hide.
    /// </summary>
    public IEnumerator textend()
    {
        yield return new WaitForSeconds(1);

        _Dorothy.GetComponent<PlayerController>().talk_end();
        GlobalMember.Global.balloon_num = 0;
        transform.parent.parent.parent.GetChild(10).gameObject.SetActive(true);
    }


    /// <summary>
    /// Reveals page textnum one character per typingspeed tick. When the page is fully shown, the
    /// end-of-page step runs once and the coroutine ends. For example, "Hello" shows H, He, Hel,
    /// Hell, Hello across five ticks of 0.03 s, and the next tick runs the end step.
    /// </summary>
    public IEnumerator textmove()
    {
        while (true)
        {
            //텍스트 한글자씩 출력되도록
            if (charnum < event_textLength[textnum])
            {
                text = string.Empty;

                // The whole prefix textc[0..charnum] is rebuilt from scratch on every tick.
                for (int i = 0; i <= charnum; i++)
                {
                    text += textc[i];
                }

                charnum++;

                textmesh.text = text;

                // Skip is considered only on the tick that shows exactly the 20th character. Pages
                // shorter than 20 characters never reach this point and are handled when they
                // finish.
                if (charnum == 20)
                {
                    // While the tutorial flag is 0, page 1 shows the finger and moves the state
                    // panel instead of the skip button. Every other page gets skip.
                    if (GlobalMember.Global.dorothyData.tutorial == 0)
                    {
                        if (textnum == 1)
                        {
                            _finger.SetActive(true);
                            _Dorothy_state.transform.localPosition = new Vector3(-3.7f, 3.0f, 7.5f);

                        }
                        else
                        {
                            _skip.SetActive(true);

                        }
                    }
                    
                    else if(quest_bool)
                    {
                        switch (GlobalMember.Global.npc_num)
                        {
                            case 1:
                                if (GlobalMember.Global.dorothyData.main_q_state == 0)
                                {
                                    _skip.SetActive(true);
                                }
                                break;
                            case 2:
                                if (GlobalMember.Global.dorothyData.sub_q_state[0] == 0)
                                {
                                    _skip.SetActive(true);
                                }
                                break;
                            case 3:
                                if (GlobalMember.Global.dorothyData.sub_q_state[1] == 0)
                                {
                                    _skip.SetActive(true);
                                }
                                break;
                            case 5:
                                if (GlobalMember.Global.dorothyData.main_q_state == 0)
                                {
                                    _skip.SetActive(true);
                                }
                                break;
                            case 6:
                                if (GlobalMember.Global.dorothyData.sub_q_state[2] == 0)
                                {
                                    _skip.SetActive(true);
                                }
                                break;
                            case 7:
                                if (GlobalMember.Global.dorothyData.sub_q_state[3] == 0)
                                {
                                    _skip.SetActive(true);
                                }
                                break; 
                        }
                    }
                    else
                    {
                        _skip.SetActive(true);
                    }
                }
            }
            else
            {
                // Story pages under 20 characters get skip once finished, because the 20-character
                // check above never fired for them. Short quest pages get no skip here.
                if (event_textLength[textnum] < 20 && !quest_bool)
                {
                    _skip.SetActive(true);                    
                }

                // This runs at the end of every page, story pages included, using whatever npc_num
                // holds. If that NPC's quest is in state 2, child 2 of the grandparent is shown.
                switch (GlobalMember.Global.npc_num)
                {
                    case 1:

                        if (GlobalMember.Global.dorothyData.main_q_state == 2)
                        {
                            transform.parent.parent.GetChild(2).gameObject.SetActive(true);
                        }
                        break;
                    case 2:

                        if (GlobalMember.Global.dorothyData.sub_q_state[0] == 2)
                        {
                            transform.parent.parent.GetChild(2).gameObject.SetActive(true);
                        }
                        break;
                    case 3:

                        if (GlobalMember.Global.dorothyData.sub_q_state[1] == 2)
                        {
                            transform.parent.parent.GetChild(2).gameObject.SetActive(true);
                        }
                        break;
                    case 5:

                        if (GlobalMember.Global.dorothyData.main_q_state == 2)
                        {
                            transform.parent.parent.GetChild(2).gameObject.SetActive(true);
                        }
                        break;
                    case 6:

                        if (GlobalMember.Global.dorothyData.sub_q_state[2] == 2)
                        {
                            transform.parent.parent.GetChild(2).gameObject.SetActive(true);
                        }
                        break;
                    case 7:

                        if (GlobalMember.Global.dorothyData.sub_q_state[3] == 2)
                        {
                            transform.parent.parent.GetChild(2).gameObject.SetActive(true);
                        }
                        break;
                }
                // For NPCs other than 1 and 5, once quest_int is 1, child 1 of the grandparent is
                // shown in place of the skip button.
                if (GlobalMember.Global.npc_num != 1 && GlobalMember.Global.npc_num !=5 && quest_int == 1)
                {
                    transform.parent.parent.GetChild(1).gameObject.SetActive(true);
                    _skip.SetActive(false);
                    
                }
                // This break ends the coroutine, so typing the next page needs another call to go.
                break;
            }

            yield return new WaitForSeconds(typingspeed);
        }
    }

    /// <summary>
    /// Stops any running textmove before starting a new one, so only one typing loop writes to the
    /// mesh. Stopping by name works because the coroutine is always started by name.
    /// </summary>
    public void go()
    {
        GlobalMember.Global.story_bool = true;

        StopCoroutine("textmove");
        StartCoroutine("textmove");
    }

    /// <summary>
    /// Shows one of four NPC lines at random. The integer form of Random.Range excludes its upper
    /// bound, so 0 to 3 map to Word, Talk_0, Talk_1 and Talk_2. The text is set at once, without
    /// typing, and the page state is left untouched.
    /// </summary>
    public void Word(int npc_num)
    {
        switch (UnityEngine.Random.Range(0, 4))
        {
            case 0:
                textmesh.text = GlobalMember.Global.npc[npc_num].Word;
                break;
            case 1:
                textmesh.text = GlobalMember.Global.npc[npc_num].Talk_0;
                break;
            case 2:
                textmesh.text = GlobalMember.Global.npc[npc_num].Talk_1;
                break;
            case 3:
                textmesh.text = GlobalMember.Global.npc[npc_num].Talk_2;
                break;
        }
    }

    /// <summary>
    /// Loads the current story talk at page 0 in story mode and hides the great-grandparent's child
    /// 10. It does not call go, so the caller must start typing.
    /// </summary>
    public void epic_talk()
    {
        for (int j = 0; j < 11; j++)
        {
            if (GlobalMember.Global.epic_talk[GlobalMember.Global.dorothyData.epic_talk_num, j] != null)
            {
                event_texts[j] = GlobalMember.Global.epic_talk[GlobalMember.Global.dorothyData.epic_talk_num, j];
            }
        }
        // Unlike Quest, this does not clear the pages first. A page the table leaves null still
        // holds the previous talk's or quest's text, and that text's length is counted too.
        for (int i = 0; i < event_texts.Length; i++)
        {
            event_textLength[i] = event_texts[i].Length;
        }

        textnum = 0;
        charnum = 0;

        quest_bool = false;

        textc = event_texts[textnum].ToCharArray();
        transform.parent.parent.parent.GetChild(10).gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds a quest talk from the NPC's quest state. State 0 loads the two offer pages, state 1
    /// the Quest_Yet line, and state 2 the Quest_Success line. All other pages are emptied first.
    /// Typing then starts at once, in quest mode with quest_int 0.
    /// </summary>
    public void Quest(int npc_num)
    {

        for (int i = 0; i < 11; i++)
        {
            event_texts[i] = string.Empty;
        }

        // NPC 1 uses Quest_Hubert and NPC 5 uses Quest_Lowell, both keyed by main_q_num. Lowell's
        // index is main_q_num - 4, so main quest 4 reads Lowell entry 0. NPCs 2, 3, 6 and 7 use
        // Quest_Salem, Quest_Dustin, Quest_William and Quest_Jade with sub-quest slots 0 to 3. Any
        // other number leaves every page empty.
        switch (npc_num)
        {
            case 1:
                switch (GlobalMember.Global.dorothyData.main_q_state)
                {
                    case 0:
                        event_texts[0] = GlobalMember.Global.Quest_Hubert[GlobalMember.Global.dorothyData.main_q_num].Quest_0;
                        event_texts[1] = GlobalMember.Global.Quest_Hubert[GlobalMember.Global.dorothyData.main_q_num].Quest_1;

                        // Only the main-quest NPCs hide the great-grandparent's child 10, and only
                        // for the offer and success talks.
                        transform.parent.parent.parent.GetChild(10).gameObject.SetActive(false);
                        break;

                    case 1:
                        event_texts[0] = GlobalMember.Global.Quest_Hubert[GlobalMember.Global.dorothyData.main_q_num].Quest_Yet;

                        break;

                    case 2:
                        event_texts[0] = GlobalMember.Global.Quest_Hubert[GlobalMember.Global.dorothyData.main_q_num].Quest_Success;
                        transform.parent.parent.parent.GetChild(10).gameObject.SetActive(false);
                        break;
                }
                break;

            case 2:
                switch (GlobalMember.Global.dorothyData.sub_q_state[0])
                {
                    case 0:
                        event_texts[0] = GlobalMember.Global.Quest_Salem[GlobalMember.Global.dorothyData.sub_q_num[0]].Quest_0;
                        event_texts[1] = GlobalMember.Global.Quest_Salem[GlobalMember.Global.dorothyData.sub_q_num[0]].Quest_1;
                        break;

                    case 1:
                        event_texts[0] = GlobalMember.Global.Quest_Salem[GlobalMember.Global.dorothyData.sub_q_num[0]].Quest_Yet;

                        break;

                    case 2:
                        event_texts[0] = GlobalMember.Global.Quest_Salem[GlobalMember.Global.dorothyData.sub_q_num[0]].Quest_Success;
                        break;
                }
                break;

            case 3:
                switch (GlobalMember.Global.dorothyData.sub_q_state[1])
                {
                    case 0:
                        event_texts[0] = GlobalMember.Global.Quest_Dustin[GlobalMember.Global.dorothyData.sub_q_num[1]].Quest_0;
                        event_texts[1] = GlobalMember.Global.Quest_Dustin[GlobalMember.Global.dorothyData.sub_q_num[1]].Quest_1;
                        break;

                    case 1:
                        event_texts[0] = GlobalMember.Global.Quest_Dustin[GlobalMember.Global.dorothyData.sub_q_num[1]].Quest_Yet;

                        break;

                    case 2:
                        event_texts[0] = GlobalMember.Global.Quest_Dustin[GlobalMember.Global.dorothyData.sub_q_num[1]].Quest_Success;
                        break;
                }
                break;

            case 5:
                switch (GlobalMember.Global.dorothyData.main_q_state)
                {
                    case 0:
                        event_texts[0] = GlobalMember.Global.Quest_Lowell[GlobalMember.Global.dorothyData.main_q_num - 4].Quest_0;
                        event_texts[1] = GlobalMember.Global.Quest_Lowell[GlobalMember.Global.dorothyData.main_q_num - 4].Quest_1;
                        transform.parent.parent.parent.GetChild(10).gameObject.SetActive(false);
                        break;

                    case 1:
                        event_texts[0] = GlobalMember.Global.Quest_Lowell[GlobalMember.Global.dorothyData.main_q_num - 4].Quest_Yet;

                        break;

                    case 2:
                        event_texts[0] = GlobalMember.Global.Quest_Lowell[GlobalMember.Global.dorothyData.main_q_num - 4].Quest_Success;
                        transform.parent.parent.parent.GetChild(10).gameObject.SetActive(false);
                        break;
                }
                break;

            case 6:
                switch (GlobalMember.Global.dorothyData.sub_q_state[2])
                {
                    case 0:
                        event_texts[0] = GlobalMember.Global.Quest_William[GlobalMember.Global.dorothyData.sub_q_num[2]].Quest_0;
                        event_texts[1] = GlobalMember.Global.Quest_William[GlobalMember.Global.dorothyData.sub_q_num[2]].Quest_1;
                        break;

                    case 1:
                        event_texts[0] = GlobalMember.Global.Quest_William[GlobalMember.Global.dorothyData.sub_q_num[2]].Quest_Yet;

                        break;

                    case 2:
                        event_texts[0] = GlobalMember.Global.Quest_William[GlobalMember.Global.dorothyData.sub_q_num[2]].Quest_Success;
                        break;
                }
                break;

            case 7:
                switch (GlobalMember.Global.dorothyData.sub_q_state[3])
                {
                    case 0:
                        event_texts[0] = GlobalMember.Global.Quest_Jade[GlobalMember.Global.dorothyData.sub_q_num[3]].Quest_0;
                        event_texts[1] = GlobalMember.Global.Quest_Jade[GlobalMember.Global.dorothyData.sub_q_num[3]].Quest_1;
                        break;

                    case 1:
                        event_texts[0] = GlobalMember.Global.Quest_Jade[GlobalMember.Global.dorothyData.sub_q_num[3]].Quest_Yet;

                        break;

                    case 2:
                        event_texts[0] = GlobalMember.Global.Quest_Jade[GlobalMember.Global.dorothyData.sub_q_num[3]].Quest_Success;
                        break;
                }
                break;
        }

        for (int i = 0; i < event_texts.Length; i++)
        {
            event_textLength[i] = event_texts[i].Length;
        }

        quest_int = 0;

        quest_bool = true;

        GlobalMember.Global.story_bool = true;

        textnum = 0;
        charnum = 0;

        textc = event_texts[textnum].ToCharArray();

        go();
    }
}
