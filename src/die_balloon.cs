/*
 * Handles taps on the buttons of a death screen, choosing the action by the tapped object's name.
 * Retry, stone and worldmap each write restart state into GlobalMember.Global (balloon and potion
 * counts, map and stage, spawn and camera positions, the next scene name) and then load scene
 * build index 1. Revival opens a balloon panel, and video starts a rewarded ad. Retry and stone
 * build the same "stage_X_Y" name, where stages from 5 up use the previous stage's number.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class die_balloon : MonoBehaviour
{
    /// <summary>
    /// Its child at GetChild(2).GetChild(1) must carry a revival_stone_num component, or the
    /// revival case fails.
    /// </summary>
    public GameObject _revival_balloon; //復活石のバルーンを入れておく

    /// <summary>
    /// Must carry item_data; only the stone case uses it, to save the item counts after one stone
    /// is spent.
    /// </summary>
    public GameObject _GM;

	// Use this for initialization
	void Awake()
    {
	}
	
	/// <summary>
	/// Needs a collider on this object to receive the tap. The switch runs on the object's name, so
	/// one script serves several buttons, and a name not listed does nothing.
	/// </summary>
	void OnMouseDown()
    {
        switch(name)
        {
            case "retry"://やり直し
                // Retry clears collected balloons and refills potions to 3 whether or not a save
                // point exists.
                GlobalMember.Global.balloon_num = 0;
                GlobalMember.Global.map_start_bool = true;
                GlobalMember.Global.potion_num = 3;
                //セーブポイントがある場合はそのマップから始める
                if (GlobalMember.Global.save_bool == true)
                {
                    GlobalMember.Global.dorothy_next = GlobalMember.Global.save_point;
                    GlobalMember.Global.map_num = GlobalMember.Global.save_map_num;
                    GlobalMember.Global.camera_next = GlobalMember.Global.save_camera;
                    GlobalMember.Global.save_use_bool = true;//セーブポイントから再開するけども、アイテム回復するからフラグを切る
                }
                else
                {
                    GlobalMember.Global.map_num = 0;
                    GlobalMember.Global.save_use_bool = false;
                    // Without a save, each stage has its own fixed spawn and camera position at
                    // map 0. A stage_num outside 1 to 5 leaves dorothy_next and camera_next at
                    // whatever they already held.
                    switch (GlobalMember.Global.stage_num)
                    {
                        case 1:
                            GlobalMember.Global.dorothy_next = new Vector3(-4,-2.05f,-0.3f);
                            GlobalMember.Global.camera_next = new Vector3(0,0,-10);
                            break;
                        case 2:
                            GlobalMember.Global.dorothy_next = new Vector3(-4,1.18f,-0.3f);
                            GlobalMember.Global.camera_next = new Vector3(0,2,-10);
                            break;
                        case 3:
                            GlobalMember.Global.dorothy_next = new Vector3(-4, 5.2f, -0.3f);
                            GlobalMember.Global.camera_next = new Vector3(0, 6, -10);
                            break;
                        case 4:
                            GlobalMember.Global.dorothy_next = new Vector3(-4,-1.2f,-0.3f);
                            GlobalMember.Global.camera_next = new Vector3(0,0,-10);
                            break;
                        case 5:
                            GlobalMember.Global.dorothy_next = new Vector3(-4, -2.435f, -0.3f);
                            GlobalMember.Global.camera_next = new Vector3(0, 0, -10);
                            break;
                    }

                }
                {
                    // The shared StringBuilder is emptied first so the new name is not appended to
                    // the old one. For example, stage 3 and map 2 give "stage_3_2", while stage 5
                    // and map 0 give "stage_4_0".
                    GlobalMember.Global.next_scene_name.Remove(0, GlobalMember.Global.next_scene_name.Length);
                    GlobalMember.Global.next_scene_name.Append("stage_");
                    if (GlobalMember.Global.stage_num < 5)
                    {
                        GlobalMember.Global.next_scene_name.AppendFormat("{0:D}", GlobalMember.Global.stage_num);
                    }
                    else
                    {
                        GlobalMember.Global.next_scene_name.AppendFormat("{0:D}", GlobalMember.Global.stage_num - 1);
                    }
                    GlobalMember.Global.next_scene_name.Append("_");
                    GlobalMember.Global.next_scene_name.AppendFormat("{0:D}", GlobalMember.Global.map_num);
                }
                GlobalMember.Global.dorothy_hor = 1;
                // The scene is loaded by build index 1; next_scene_name is only stored in the
                // shared state and not passed to LoadScene here.
                SceneManager.LoadScene(1);
                break;
            
            case "revival"://復活石
                _revival_balloon.SetActive(true);
                // trans is called right after the panel is activated.
                _revival_balloon.transform.GetChild(2).GetChild(1).gameObject.GetComponent<revival_stone_num>().trans();
                break;

            case "worldmap":
                // last_town_num picks the town to return to: 0 leads to Blue_village with
                // stage_num 0, and 1 leads to Emerald_city with stage_num 5. Any other value makes
                // the button do nothing.
                if(GlobalMember.Global.last_town_num == 0)//時間はまだしばらく前のやつらで。
                {
                    // Sets timeScale back to 1 so the loaded scene runs at normal speed whatever
                    // it was before.
                    Time.timeScale = 1.0f;
                    GlobalMember.Global.balloon_num = 0;
                    GlobalMember.Global.stage_num = 0;
                    GlobalMember.Global.map_num = 0;
                    GlobalMember.Global.dorothy_next = new Vector3(-4,-2.05f,-0.3f);
                    GlobalMember.Global.camera_next = new Vector3(0,0,-10);
                    GlobalMember.Global.dorothy_hor = 1;
                    GlobalMember.Global.map_start_bool = true;
                    GlobalMember.Global.potion_num = 3;
                    GlobalMember.Global.next_scene_name.Remove(0, GlobalMember.Global.next_scene_name.Length);
                    GlobalMember.Global.next_scene_name.Append("Blue_village");
                    SceneManager.LoadScene(1);
                }
                else if(GlobalMember.Global.last_town_num == 1)
                {
                    Time.timeScale = 1.0f;
                    GlobalMember.Global.balloon_num = 0;
                    GlobalMember.Global.stage_num = 5;
                    GlobalMember.Global.map_num = 0;
                    GlobalMember.Global.dorothy_next = new Vector3(-4,-2.05f,-0.3f);
                    GlobalMember.Global.camera_next = new Vector3(0,0,-10);
                    GlobalMember.Global.dorothy_hor = 1;
                    GlobalMember.Global.map_start_bool = true;
                    GlobalMember.Global.potion_num = 3;
                    GlobalMember.Global.next_scene_name.Remove(0, GlobalMember.Global.next_scene_name.Length);
                    GlobalMember.Global.next_scene_name.Append("Emerald_city");
                    SceneManager.LoadScene(1);
                }
                break;

            case "share":
                break;
            //マップスタート時から
            case "stone":
                // With no stones left the tap is ignored. Unlike retry, this branch keeps the
                // current map_num and the existing spawn and camera positions, so play restarts at
                // the start of the current map.
                if (GlobalMember.Global.myItem.revival_stone > 0)
                {
                    GlobalMember.Global.save_use_bool = false;
                    GlobalMember.Global.myItem.revival_stone--;

                    GlobalMember.Global.map_start_bool = true;
                    // Saved after the decrement so the stored count already reflects the spent
                    // stone.
                    _GM.GetComponent<item_data>().SaveItem();
                    {
                        GlobalMember.Global.next_scene_name.Remove(0, GlobalMember.Global.next_scene_name.Length);
                        GlobalMember.Global.next_scene_name.Append("stage_");
                        if (GlobalMember.Global.stage_num < 5)
                        {
                            GlobalMember.Global.next_scene_name.AppendFormat("{0:D}", GlobalMember.Global.stage_num);
                        }
                        else
                        {
                            GlobalMember.Global.next_scene_name.AppendFormat("{0:D}", GlobalMember.Global.stage_num - 1);
                        }
                        GlobalMember.Global.next_scene_name.Append("_");
                        GlobalMember.Global.next_scene_name.AppendFormat("{0:D}", GlobalMember.Global.map_num);
                    }
                    GlobalMember.Global.potion_num = 3;
                    //黄色い（獲得前の状態の）バルーンが出てくるため一応
                    GlobalMember.Global.balloon_num = 0;
                    SceneManager.LoadScene(1);
                }
                break;

            case "video":
                // Needs a Unity_Ads component on this same object, or GetComponent returns null
                // and the call throws.
                gameObject.GetComponent<Unity_Ads>().ShowRewardedAd();//広告見たらバルーン加算
                break;
        }

	}
}
