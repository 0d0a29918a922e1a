/*
 * Handles one save-slot object. The first click on a slot makes it the current GlobalMember slot.
 * A second click on the same slot loads it and leaves for the next scene. Loading reads three
 * PlayerPrefs JSON entries keyed by the slot number (character data, minimap flags and save data),
 * writing defaults first for any key that is missing, and copies them into GlobalMember.Global. It
 * then either turns the saved position into a stage scene name or picks a town or tutorial name,
 * and always loads build index 1 with that name left in next_scene_name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class main_data : MonoBehaviour
{
    /// <summary>
    /// Its main_dorothy component is given the number of the slot that was just selected.
    /// </summary>
    public GameObject _dorothy;
    /// <summary>
    /// LoadData fills this from the slot's JSON, after which GlobalMember.Global.dorothyData refers
    /// to this same object.
    /// </summary>
    public DorothyData dorothyData;
    /// <summary>
    /// This object's local position, cached in Awake so that selecting the slot can move the
    /// parent's fourth child onto it.
    /// </summary>
    Vector3 Pos;

    /// <summary>
    /// Must be assigned before a load, because Load_Savedata overwrites it from JSON and the click
    /// handler then reads its save_bool.
    /// </summary>
    public SaveData save_data;

    void Awake()
    {
        Pos = this.transform.localPosition;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Each time this component starts, slot 0 becomes the current slot. A click on data_0 then
        // loads at once, while any other slot first needs a click to select it.
        GlobalMember.Global.datanum = 0;
    }

    /// <summary>
    /// Chooses the scene for a slot whose save_bool is false. If the tutorial value read from child
    /// 0's main_playtime is 1, a stored last town of 0 leads to Blue_village at stage 0 and any
    /// other value to Emerald_city at stage 5. Otherwise S_tutorial is chosen and stage_num is left
    /// unchanged.
    /// </summary>
    void scene_select()
    {  
        if (this.transform.GetChild(0).gameObject.GetComponent<main_playtime>().dorothyData.tutorial == 1)
        {
            
            // GetInt returns 0 when the key does not exist, so a slot that never stored a last
            // town also goes to Blue_village.
            if (PlayerPrefs.GetInt("last_town_num_" + string.Format("{0}", GlobalMember.Global.datanum)) == 0)
            {
                GlobalMember.Global.stage_num = 0;
                // next_scene_name is emptied before appending, so no earlier name is left in front
                // of the new one.
                GlobalMember.Global.next_scene_name.Remove(0, GlobalMember.Global.next_scene_name.Length);
                GlobalMember.Global.next_scene_name.Append("Blue_village");

                // Every route loads build index 1, and the target is passed only through
                // next_scene_name.
                SceneManager.LoadScene(1);
            }
            else
            {
                GlobalMember.Global.stage_num = 5;
                GlobalMember.Global.next_scene_name.Remove(0, GlobalMember.Global.next_scene_name.Length);
                GlobalMember.Global.next_scene_name.Append("Emerald_city");
                SceneManager.LoadScene(1);
            }
        }
        else
        {
            GlobalMember.Global.next_scene_name.Remove(0, GlobalMember.Global.next_scene_name.Length);
            GlobalMember.Global.next_scene_name.Append("S_tutorial");
            SceneManager.LoadScene(1);
        }
    }

    /// <summary>
    /// Resumes from the save point. It copies save_data into the globals, places the character and
    /// camera at the saved point, and builds the stage scene name.
    /// </summary>
    void save_scene_load()
    {
        // These three values are reset on every resume, whatever was saved.
        GlobalMember.Global.dorothy_hor = 1;
        GlobalMember.Global.map_start_bool = true;
        GlobalMember.Global.potion_num = 3;

        GlobalMember.Global.save_bool = save_data.save_bool;
        GlobalMember.Global.stage_num = save_data.save_stage_num;
        GlobalMember.Global.map_num = save_data.save_map_num;
        GlobalMember.Global.save_point = save_data.save_point;
        GlobalMember.Global.open_door_num = save_data.open_door_num;
        GlobalMember.Global.key_num = save_data.key_num;
        GlobalMember.Global.boss_key = save_data.boss_key;
        GlobalMember.Global.key = save_data.key;
        GlobalMember.Global.boss_key_bool = save_data.boss_key_bool;
        GlobalMember.Global.boss_door_bool = save_data.boss_door_bool;
        // save_data_trans copies these elements one by one, but here the two collections are
        // assigned directly, so the globals refer to the same objects as save_data.
        GlobalMember.Global.Treasure_Box_bool = save_data.Treasure_Box_bool;
        GlobalMember.Global.lever_bool = save_data.lever_bool;

        GlobalMember.Global.save_map_num = GlobalMember.Global.map_num;
        GlobalMember.Global.save_stage_num = GlobalMember.Global.stage_num;
        // The camera takes the point's x and y, with z fixed at -10.
        GlobalMember.Global.save_camera = new Vector3(GlobalMember.Global.save_point.x, GlobalMember.Global.save_point.y, -10f);
        GlobalMember.Global.dorothy_next = GlobalMember.Global.save_point;
        GlobalMember.Global.camera_next = GlobalMember.Global.save_camera;

        GlobalMember.Global.next_scene_name.Remove(0, GlobalMember.Global.next_scene_name.Length);
        GlobalMember.Global.next_scene_name.Append("stage_");
        // Stage numbers of 5 and above are lowered by one in the name. For example, stage 6 with
        // map 2 gives stage_5_2, and stage 3 with map 0 gives stage_3_0.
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

        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Creates a new character for the slot: four stats that always total 12 with each from 1 to 5,
    /// plus zeroed progress fields, then stores it with SaveData.
    /// </summary>
    void start_data()
    {
        int state = 12; //스테이터스 스탯 
        //Status
        GlobalMember.Global.dorothyData.Str = 1;
        // Random.Range with int arguments excludes the upper bound, so Str and Dex are each 1 to 5
        // and the remaining state is 2 to 10.
        int r = Random.Range(1, 6);
        GlobalMember.Global.dorothyData.Str = r;
        state -= r;

        r = Random.Range(1, 6);
        GlobalMember.Global.dorothyData.Dex = r;
        state -= r;

        // Health is bounded so that the leftover given to Stamina also stays within 1 to 5.
        // Example: Str 3 and Dex 2 leave 7, Health is drawn from 2 to 5, say 4, and Stamina gets
        // 3.
        if (state > 5)
        {
            r = Random.Range(state - 5, 6);
            GlobalMember.Global.dorothyData.Health = r;
            state -= r;
        }
        else
        {
            // With 2 to 5 left, Health is 1 to state-1, so Stamina is never 0. With 2 left, both
            // get 1.
            r = Random.Range(1, state);
            GlobalMember.Global.dorothyData.Health = r;
            state -= r;
        }

        r = state;
        GlobalMember.Global.dorothyData.Stamina = r;
        state -= r;

        GlobalMember.Global.dorothyData.Soul = 0;
        GlobalMember.Global.dorothyData.Time = 0;

        GlobalMember.Global.dorothyData.tutorial = 0;
        GlobalMember.Global.dorothyData.main_q_num = 0;
        GlobalMember.Global.dorothyData.main_q_state = 0;
        // sub_q_num, sub_q_state and sub_q_ing must each hold at least four entries.
        for (int i = 0; i < 4; i++)
        {
            GlobalMember.Global.dorothyData.sub_q_num[i] = 0;
            GlobalMember.Global.dorothyData.sub_q_state[i] = 0;
            GlobalMember.Global.dorothyData.sub_q_ing[i] = 0;
        }
        GlobalMember.Global.dorothyData.epic_talk_num = 0;
        GlobalMember.Global.dorothyData.epic_talk_bool = false;

        GlobalMember.Global.dorothyData.special_scene_num = 0;

        // Writes the values set above to dorothydata_N, which LoadData reads back right after.
        SaveData();
    }

    /// <summary>
    /// Writes a default save record for the current slot: save_bool false, stage and map 0, the key
    /// and boss flags false, and the first ten treasure box and lever flags true.
    /// </summary>
    void start_save_data()
    {
        save_data.save_bool = false;
        save_data.save_stage_num = 0;
        save_data.save_map_num = 0;
        // This is the same position the click handler gives dorothy_next by default.
        save_data.save_point = new Vector3(-4.0f, -2.05f, -0.3f);

        save_data.open_door_num = 0;
        save_data.key_num = 0;

        save_data.boss_key = false;
        save_data.key = false;
        save_data.boss_key_bool = false;
        save_data.boss_door_bool = false;
        for (int i = 0; i < 10; i++)
        {
            save_data.Treasure_Box_bool[i] = true;
        }
        for (int i = 0; i < 10; i++)
        {
            save_data.lever_bool[i] = true;
        }

        string jdata = "savedata_" + string.Format("{0}", GlobalMember.Global.datanum);
        string Jdata = JsonUtility.ToJson(save_data);

        PlayerPrefs.SetString(jdata, Jdata);
        PlayerPrefs.Save();
    }

	/// <summary>
	/// Clears the shared map flags for stages 1-4 and 6-11, and the minidata they are copied back
	/// from. Row 5 is not touched here.
	/// </summary>
	void start_stage_data(){
		GlobalMember.Global.minidata = new MinimapData();
		
		for(int i = 0 ; i < 500 ; i++){
			GlobalMember.Global.stage_bool[1, i] = false;
		}
		
		for(int i = 0 ; i < 500 ; i++){
			GlobalMember.Global.stage_bool[2, i] = false;
		}
        
		for(int i = 0 ; i < 500 ; i++){
			GlobalMember.Global.stage_bool[3, i] = false;
		}
		
		for(int i = 0 ; i < 500 ; i++){
			GlobalMember.Global.stage_bool[4, i] = false;
		}

        for (int i = 0; i < 500; i++)
        {
            GlobalMember.Global.stage_bool[6, i] = false;
        }
        for (int i = 0; i < 500; i++)
        {
            GlobalMember.Global.stage_bool[7, i] = false;
        }
        for (int i = 0; i < 500; i++)
        {
            GlobalMember.Global.stage_bool[8, i] = false;
        }
        for (int i = 0; i < 500; i++)
        {
            GlobalMember.Global.stage_bool[9, i] = false;
        }
        for (int i = 0; i < 500; i++)
        {
            GlobalMember.Global.stage_bool[10, i] = false;
        }
        for (int i = 0; i < 500; i++)
        {
            GlobalMember.Global.stage_bool[11, i] = false;
        }
    }

    /// <summary>
    /// Loads the slot's save record into save_data, writing the default record first if the key is
    /// missing. It then copies the record to the globals, along with the slot's last town number.
    /// </summary>
    void Load_Savedata()
    {
        string jdata = "savedata_" + string.Format("{0}", GlobalMember.Global.datanum);
        if (!PlayerPrefs.HasKey(jdata))
        {
            start_save_data();
        }

        string loaddata = PlayerPrefs.GetString(jdata);
        JsonUtility.FromJsonOverwrite(loaddata, save_data); //유니티 제이슨 오버라이팅방식  데이터 가져오기 
        save_data_trans();
        GlobalMember.Global.last_town_num = PlayerPrefs.GetInt("last_town_num_" + string.Format("{0}", GlobalMember.Global.datanum));
    }

    /// <summary>
    /// Copies the saved fields into GlobalMember.Global. stage_num and map_num themselves are not
    /// set here, only their save_ copies; save_scene_load sets them when resuming.
    /// </summary>
    void save_data_trans()
    {
        GlobalMember.Global.save_bool = save_data.save_bool;
        GlobalMember.Global.save_stage_num = save_data.save_stage_num;
        GlobalMember.Global.save_map_num = save_data.save_map_num;
        GlobalMember.Global.save_point = save_data.save_point;
        GlobalMember.Global.open_door_num = save_data.open_door_num;
        GlobalMember.Global.key_num = save_data.key_num;
        GlobalMember.Global.boss_key = save_data.boss_key;
        GlobalMember.Global.key = save_data.key;
        GlobalMember.Global.boss_key_bool = save_data.boss_key_bool;
        GlobalMember.Global.boss_door_bool = save_data.boss_door_bool;
        // Only the first ten treasure box and lever flags are copied.
        for (int i = 0; i < 10; i++)
        {
            GlobalMember.Global.Treasure_Box_bool[i] = save_data.Treasure_Box_bool[i];
        }
        for (int i = 0; i < 10; i++)
        {
            GlobalMember.Global.lever_bool[i] = save_data.lever_bool[i];
        }
    }

    /// <summary>
    /// Reads the slot's character JSON into dorothyData, calling start_data first if the key is
    /// absent. GlobalMember.Global.dorothyData then refers to this component's object, so later
    /// SaveData calls write this object.
    /// </summary>
    public void LoadData()
    {
        string jdata = "dorothydata_" + string.Format("{0}", GlobalMember.Global.datanum);
        if (!PlayerPrefs.HasKey(jdata))
        {
            start_data();
        }

        string loaddata = PlayerPrefs.GetString(jdata);
        JsonUtility.FromJsonOverwrite(loaddata, dorothyData); //유니티 제이슨 오버라이팅방식  데이터 가져오기
        GlobalMember.Global.dorothyData = dorothyData;
    }

    /// <summary>
    /// Refills GlobalMember.Global.minidata from the slot's minimap JSON, clearing it first when
    /// the key is absent, then copies it into stage_bool.
    /// </summary>
    public void Load_stage_bool(){
		
		string jdata = "minimap_data_" + string.Format("{0}",GlobalMember.Global.datanum);
		// Nothing is written to this key here, so on a new slot the read gets an empty string and
		// minidata keeps the contents start_stage_data cleared.
		if (!PlayerPrefs.HasKey(jdata))
		{
			start_stage_data();
		}
		
		string loaddata = PlayerPrefs.GetString(jdata);
		JsonUtility.FromJsonOverwrite(loaddata, GlobalMember.Global.minidata); //유니티 제이슨 오버라이팅방식  데이터 가져오기 
			
	// Copies minidata into stage_bool.
	stage_data_trans();
	}
	
	/// <summary>
	/// Copies 500 flags per row from the matching minidata array for rows 1-4 and 6-11, so each
	/// stage_N array must hold at least 500 entries.
	/// </summary>
	void stage_data_trans(){
		
		for(int i = 0 ; i < 500 ; i++){
			GlobalMember.Global.stage_bool[1,i] = GlobalMember.Global.minidata.stage_1[i];
		}
		
		for(int i = 0 ; i < 500 ; i++){
			GlobalMember.Global.stage_bool[2,i] = GlobalMember.Global.minidata.stage_2[i];
		}
		
		for(int i = 0 ; i < 500 ; i++){
			GlobalMember.Global.stage_bool[3,i] = GlobalMember.Global.minidata.stage_3[i];
		}
		
		for(int i = 0 ; i < 500 ; i++){
			GlobalMember.Global.stage_bool[4,i] = GlobalMember.Global.minidata.stage_4[i];
		}

        for (int i = 0; i < 500; i++)
        {
            GlobalMember.Global.stage_bool[6, i] = GlobalMember.Global.minidata.stage_6[i];
        }
        for (int i = 0; i < 500; i++)
        {
            GlobalMember.Global.stage_bool[7, i] = GlobalMember.Global.minidata.stage_7[i];
        }
        for (int i = 0; i < 500; i++)
        {
            GlobalMember.Global.stage_bool[8, i] = GlobalMember.Global.minidata.stage_8[i];
        }
        for (int i = 0; i < 500; i++)
        {
            GlobalMember.Global.stage_bool[9, i] = GlobalMember.Global.minidata.stage_9[i];
        }
        for (int i = 0; i < 500; i++)
        {
            GlobalMember.Global.stage_bool[10, i] = GlobalMember.Global.minidata.stage_10[i];
        }
        for (int i = 0; i < 500; i++)
        {
            GlobalMember.Global.stage_bool[11, i] = GlobalMember.Global.minidata.stage_11[i];
        }
    }

    /// <summary>
    /// Serializes GlobalMember.Global.dorothyData under dorothydata_N for the current slot and
    /// writes PlayerPrefs to storage.
    /// </summary>
    public void SaveData()
    {
        string jdata = "dorothydata_" + string.Format("{0}", GlobalMember.Global.datanum);

        string Jdata = JsonUtility.ToJson(GlobalMember.Global.dorothyData);

        PlayerPrefs.SetString(jdata, Jdata);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A click on a slot that is not yet selected only selects it, and a click on the selected slot
    /// loads it. The object's name, data_0 to data_2, gives the slot number. Any other name gets
    /// only the resets below.
    /// </summary>
    private void OnMouseUpAsButton() //오브잭트 클릭이벤트 
    {
        // These are defaults for the next scene. When a save exists, save_scene_load replaces the
        // position and camera with the save point.
        GlobalMember.Global.dorothy_next = new Vector3(-4.0f, -2.05f, -0.3f);
        GlobalMember.Global.camera_next = new Vector3(0.0f, 0.0f, -10.0f);

        GlobalMember.Global.dorothy_hor = 1;

        GlobalMember.Global.map_start_bool = true;

        switch (this.name) //게임오브잭트 이름으로 좌표에 따라 데이터 슬롯 설정
        {
            case "data_0":
                if (GlobalMember.Global.datanum == 0)
                {
                    // Load_Savedata must run before the check below, because it is what fills
                    // save_data and its save_bool.
                    LoadData();
                    Load_stage_bool();
                    Load_Savedata();
                    if (save_data.save_bool == false)
                    {
                        scene_select();
                    }
                    else
                    {
                        save_scene_load();
                    }
                }
                else
                {
                    // First click: only the selection changes, and nothing is read from
                    // PlayerPrefs.
                    GlobalMember.Global.datanum = 0;
                    this.transform.parent.GetChild(3).transform.localPosition = this.Pos;
                    _dorothy.GetComponent<main_dorothy>().init_weapon_clothes(0);
                }
                break;

            case "data_1":
                // Same steps as data_0, for slot 1.
                if (GlobalMember.Global.datanum == 1)
                {
                    LoadData();
                    Load_stage_bool();
                    Load_Savedata();

                    if (save_data.save_bool == false)
                    {
                        scene_select();
                    }
                    else
                    {
                        save_scene_load();
                    }
                }
                else
                {
                    GlobalMember.Global.datanum = 1;
                    this.transform.parent.GetChild(3).transform.localPosition = this.Pos;
                    _dorothy.GetComponent<main_dorothy>().init_weapon_clothes(1);
                }
                break;

            case "data_2":
                // Same steps as data_0, for slot 2.
                if (GlobalMember.Global.datanum == 2)
                {
                    LoadData();
                    Load_stage_bool();
                    Load_Savedata();

                    if (save_data.save_bool == false)
                    {
                        scene_select();
                    }
                    else
                    {
                        save_scene_load();
                    }
                }
                else
                {
                    GlobalMember.Global.datanum = 2;
                    this.transform.parent.GetChild(3).transform.localPosition = this.Pos;
                    _dorothy.GetComponent<main_dorothy>().init_weapon_clothes(2);
                }
                break;
        }

    }


}
