/*
 * Sets the starting positions of Dorothy and the camera and chooses the opening conversation,
 * based on the active scene name and the story progress in GlobalMember.Global.dorothyData. Awake
 * writes dorothy_next and camera_next and moves this camera to camera_next. Start sets balloon_num
 * and npc_num and starts a coroutine that hands npc_num to talk_balloon one frame later. It then
 * saves the current town in PlayerPrefs and applies the sound setting. Both methods test the same
 * progress conditions, so a change to a branch in one must be matched in the other. The component
 * also exposes screen shake and background music changes to other objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine.SceneManagement;

public class Camera_init : MonoBehaviour
{
    public ProCamera2DShake shake;
    public AudioSource audio_s;
    public GameObject _talk_balloon;
    /// <summary>
    /// BGM_trans indexes this array directly, so any bgm_num passed to it must be a valid index for
    /// the array as configured.
    /// </summary>
    public AudioClip[] BGM = new AudioClip[3];
    

    void Awake()
    {
        Debug.Log(GlobalMember.Global.dorothyData.epic_talk_bool);
        // Both components are taken from this object and replace anything assigned in the
        // inspector.
        shake = GetComponent<ProCamera2DShake>();
        audio_s = GetComponent<AudioSource>();
        // In Blue_village an epic talk below step 3 takes priority. Failing that, a main quest in
        // state 0 or 2 with main_q_num below 4 uses the same spawn point. When neither holds,
        // dorothy_next and camera_next keep the values they already had.
        if(SceneManager.GetActiveScene().name == "Blue_village") {
            if(GlobalMember.Global.dorothyData.epic_talk_bool && GlobalMember.Global.dorothyData.epic_talk_num < 3) {
                GlobalMember.Global.dorothy_next = new Vector3(11.96f, -2.05f, -0.3f);
                GlobalMember.Global.camera_next = new Vector3(11.96f, 0f, -10);
            }
            else if(GlobalMember.Global.dorothyData.main_q_state == 2 || GlobalMember.Global.dorothyData.main_q_state == 0) {
                if(GlobalMember.Global.dorothyData.main_q_num < 4) {
                    GlobalMember.Global.dorothy_next = new Vector3(11.96f, -2.05f, -0.3f);
                    GlobalMember.Global.camera_next = new Vector3(11.96f, 0f, -10);
                }
            }
        }
        else if(SceneManager.GetActiveScene().name == "Emerald_city") {
             // Reaching Emerald_city at epic step 3 switches epic_talk_bool on, so that step
             // always opens with the epic talk. Start repeats this, which changes nothing once the
             // flag is set.
             if(GlobalMember.Global.dorothyData.epic_talk_num == 3) {
                 GlobalMember.Global.dorothyData.epic_talk_bool = true;
             }
             if (GlobalMember.Global.dorothyData.epic_talk_bool) {
                // Only steps 3, 4 and 7 set positions; any other epic step leaves the previous
                // values in place.
                switch(GlobalMember.Global.dorothyData.epic_talk_num) {
                    case 3 :
                        GlobalMember.Global.dorothy_next = new Vector3(-0.88f, -2.05f, -0.3f);
                        GlobalMember.Global.camera_next = new Vector3(0, 0f, -10);
                        break;
                    case 4 :
                        GlobalMember.Global.dorothy_next = new Vector3(21.9f, 1.15f, -0.3f);
                        GlobalMember.Global.camera_next = new Vector3(21.9f, 2.5f, -10);
                        break;
                    case 7 :
                        GlobalMember.Global.dorothy_next = new Vector3(21.9f, 1.15f, -0.3f);
                        GlobalMember.Global.camera_next = new Vector3(21.9f, 2.5f, -10);
                        break;
                }
            }
            else if(GlobalMember.Global.dorothyData.main_q_state == 2 || GlobalMember.Global.dorothyData.main_q_state == 0) {
                // The quest threshold here is main_q_num below 5, one more than in Blue_village.
                if(GlobalMember.Global.dorothyData.main_q_num < 5) {
                    GlobalMember.Global.dorothy_next = new Vector3(21.9f, 1.15f, -0.3f);
                    GlobalMember.Global.camera_next = new Vector3(21.9f, 2.5f, -10);
                }
            }
        }
        // Runs after every branch, so the camera always starts at camera_next, even when this
        // scene changed nothing.
        transform.localPosition = GlobalMember.Global.camera_next;
    }

    void Start()
    {
        if(SceneManager.GetActiveScene().name == "Blue_village") {
            if(GlobalMember.Global.dorothyData.epic_talk_bool && GlobalMember.Global.dorothyData.epic_talk_num < 3) {
                GlobalMember.Global.balloon_num = 1;
                // Picks the speaker for the opening balloon: epic step 0 uses npc 0, and steps 1
                // and 2 use npc 1.
                switch(GlobalMember.Global.dorothyData.epic_talk_num) {
                    case 0 :
                        GlobalMember.Global.npc_num = 0;
                        break;
                    case 1 :
                        GlobalMember.Global.npc_num = 1;
                        break;
                    case 2 :
                        GlobalMember.Global.npc_num = 1;
                        break;
                }
                StartCoroutine("talk_epic_go");
            }
            else if(GlobalMember.Global.dorothyData.main_q_state == 2 || GlobalMember.Global.dorothyData.main_q_state == 0) {
                if(GlobalMember.Global.dorothyData.main_q_num < 4) {
                    GlobalMember.Global.balloon_num = 1;
                    GlobalMember.Global.npc_num = 1;
                    StartCoroutine("talk_quest_go");
                }
            }
            // Stores the town index per save slot, 0 for Blue_village and 1 for Emerald_city; for
            // example, datanum 2 writes key "last_town_num_2", which is then read back into
            // last_town_num.
            PlayerPrefs.SetInt("last_town_num_" + $"{GlobalMember.Global.datanum}", 0);
            GlobalMember.Global.last_town_num = PlayerPrefs.GetInt("last_town_num_" + $"{GlobalMember.Global.datanum}");
        }
        else if(SceneManager.GetActiveScene().name == "Emerald_city") {
             if(GlobalMember.Global.dorothyData.epic_talk_num == 3) {
                 GlobalMember.Global.dorothyData.epic_talk_bool = true;
             }
             if(GlobalMember.Global.dorothyData.epic_talk_bool) {
                GlobalMember.Global.balloon_num = 1;
                // Emerald_city uses npc 7 for epic step 3 and npc 5 for steps 4 and 7; an unlisted
                // step keeps whatever npc_num was already set.
                switch(GlobalMember.Global.dorothyData.epic_talk_num) {
                    case 3 :
                        GlobalMember.Global.npc_num = 7;
                        break;
                    case 4 :
                        GlobalMember.Global.npc_num = 5;
                        break;
                    case 7 :
                        GlobalMember.Global.npc_num = 5;
                        break;
                }
                StartCoroutine("talk_epic_go");
            }
            else if(GlobalMember.Global.dorothyData.main_q_state == 2 || GlobalMember.Global.dorothyData.main_q_state == 0) {
                if(GlobalMember.Global.dorothyData.main_q_num < 5) {
                    GlobalMember.Global.balloon_num = 1;
                    GlobalMember.Global.npc_num = 5;
                    StartCoroutine("talk_quest_go");
                }
            }
            PlayerPrefs.SetInt("last_town_num_" + $"{GlobalMember.Global.datanum}", 1);
            GlobalMember.Global.last_town_num = PlayerPrefs.GetInt("last_town_num_" + $"{GlobalMember.Global.datanum}");
        }
        // Music is set to full volume or muted once here; after that, only BGM_OnOff changes it.
        if(GlobalMember.Global.soundbool) {
            audio_s.volume = 1f;
        }
        else {
            audio_s.volume = 0;
        }
    
    }

    /// <summary>
    /// Waiting one frame runs the talk after the Start methods of objects present at load. npc_num
    /// is read after the wait, so a change made during that frame is what gets used.
    /// </summary>
    public IEnumerator talk_epic_go() {
        yield return null;
        _talk_balloon.GetComponent<talk_balloon>().talk_epic(GlobalMember.Global.npc_num);
    }
    public IEnumerator talk_quest_go() {
        yield return null;
        _talk_balloon.GetComponent<talk_balloon>().talk_quest(GlobalMember.Global.npc_num);
    }

    /// <summary>
    /// Fires one ProCamera2D shake with fixed parameters; callers cannot adjust its strength or
    /// duration.
    /// </summary>
    public void camera_shake() {
        shake.Shake(0.001f, new Vector2(0.5f, 0.5f), 10, 1f, 180f, new Vector3(0, 0, 0), 0.1f, false);
    }
    /// <summary>
    /// Replaces the clip and restarts playback from the beginning without checking soundbool, so
    /// whether it is heard depends on the current volume.
    /// </summary>
    public void BGM_trans(int bgm_num) {
        audio_s.clip = BGM[bgm_num];
        audio_s.Play();
    }
    /// <summary>
    /// The volume takes an int, so only 0 (mute) and 1 (full) are meaningful values here.
    /// </summary>
    public void BGM_OnOff(int sound) {
        audio_s.volume = sound;
    }
}
