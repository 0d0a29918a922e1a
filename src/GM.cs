/*
 * Loads and saves one save slot through PlayerPrefs as JSON, keyed by GlobalMember.Global.datanum.
 * Awake loads the character record; if the slot has none, it rolls fresh stats and saves them
 * first. Start begins a play-time counter that ticks once a second. saveall writes three things:
 * the character record, the save-point data copied from Global's statics, and the minimap flags
 * copied from stage_bool. It runs on quit and whenever the app is paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
public class GM : MonoBehaviour
{
 
    public DorothyData dorothyData;

    public SaveData save_data;
    void Awake()
    {
        LoadData();
        
    }

    void Start()
    {
        StartCoroutine("time_check");
    }
    private void start_data()
    {
        // The four stats share 12 points. The integer Random.Range excludes its upper bound, so
        // Str and Dex each come out 1 to 5.
        int sum = 12;
      
        GlobalMember.Global.dorothyData.Str = 1;
        int stat = UnityEngine.Random.Range(1, 6);
        
        GlobalMember.Global.dorothyData.Str = stat;
        sum -= stat;

         stat = UnityEngine.Random.Range(1, 6);
        GlobalMember.Global.dorothyData.Dex = stat;
        sum -= stat;

        // With more than 5 points left, Health is drawn from sum-5 to 5 so that Stamina, the
        // remainder, also stays in 1 to 5. For example, Str 4 and Dex 1 leave 7, Health is drawn
        // from 2 to 5, say 3, and Stamina gets 4.
        if (sum > 5)
        {
           
            stat= UnityEngine.Random.Range(sum-5, 6);
            GlobalMember.Global.dorothyData.Health = stat;
            sum -= stat;
        }
        else
        {
           
             // With 2 to 5 points left, Health is 1 to sum-1, which leaves Stamina at least 1.
             stat = UnityEngine.Random.Range(1, sum);
            
            GlobalMember.Global.dorothyData.Health = stat;
            sum -= stat;
        }
        stat = sum;
       
        GlobalMember.Global.dorothyData.Stamina = stat;
        sum -= stat;

        GlobalMember.Global.dorothyData.Soul = 0;
        GlobalMember.Global.dorothyData.Time = 0;
        GlobalMember.Global.dorothyData.tutorial = 0;
        GlobalMember.Global.dorothyData.main_q_num = 0;
        GlobalMember.Global.dorothyData.main_q_state = 0;
        for (int i = 0; i < 4; i++)
        {
            GlobalMember.Global.dorothyData.sub_q_num[i] = 0;
            GlobalMember.Global.dorothyData.sub_q_state[i] = 0;
            GlobalMember.Global.dorothyData.sub_q_ing[i] = 0;
        }
        GlobalMember.Global.dorothyData.epic_talk_num = 0;
        GlobalMember.Global.dorothyData.epic_talk_bool = false;
        GlobalMember.Global.dorothyData.special_scene_num = 0;
        // Writes the new record at once, so the read in LoadData finds the key it just created.
        SaveData();
    }
    public void LoadData()
    {
       

        string saveKey = "dorothydata_" + string.Format("{0}", GlobalMember.Global.datanum);

        // A missing key means a fresh slot. start_data builds and saves defaults, so the GetString
        // below reads that new record.
        if (PlayerPrefs.HasKey(saveKey) == false)
        {
            start_data();
        }

        string loadText = PlayerPrefs.GetString(saveKey);
        // FromJsonOverwrite fills the serialized dorothyData field in place. Global is then
        // pointed at that same object, so edits through either reference share it.
        JsonUtility.FromJsonOverwrite(loadText, dorothyData);
        GlobalMember.Global.dorothyData = dorothyData;
    }

    public void SaveData()
    {
      
        string saveKey = "dorothydata_" + string.Format("{0}", GlobalMember.Global.datanum);

        string jsonText = JsonUtility.ToJson(GlobalMember.Global.dorothyData);
        PlayerPrefs.SetString(saveKey, jsonText);
        PlayerPrefs.Save();
     
    }

    /// <summary>
    /// Adds one to Time each second while the coroutine runs. Time reaches storage only when
    /// SaveData is called.
    /// </summary>
    public IEnumerator time_check()
    {
        while (true)
        {
            yield return YieldInstructionCache.WaitForSeconds(1f);
            GlobalMember.Global.dorothyData.Time++;
        }
    }

    void OnApplicationQuit()
    {
        saveall();
    }

    void OnApplicationPause(bool pause)
    {
        // Saves only when the app goes into the background, not when it resumes.
        if (pause)
        {
            saveall();
        }
        
    }
    public void saveall()
    {
        SaveData();
        Save_Data();
        Save_stage_bool();
    }
    public void Save_stage_bool()
    {
        // data_trans must run first so the JSON holds the current stage_bool flags.
        data_trans();
        string saveKey = "minimap_data_" + string.Format("{0}", GlobalMember.Global.datanum);

        string jsonText = JsonUtility.ToJson(GlobalMember.Global.minidata);
        PlayerPrefs.SetString(saveKey, jsonText);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Copies rows 1-4 and 6-11 of stage_bool into the matching MinimapData arrays. Rows 0, 5 and
    /// 12-14 are not copied.
    /// </summary>
    void data_trans()
    {
        for (int i = 0; i < 500; i++)
        {
            GlobalMember.Global.minidata.stage_1[i] = GlobalMember.Global.stage_bool[1, i];
        }
        for (int i = 0; i < 500; i++)
        {
            GlobalMember.Global.minidata.stage_2[i] = GlobalMember.Global.stage_bool[2, i];
        }
        for (int i = 0; i < 500; i++)
        {
            GlobalMember.Global.minidata.stage_3[i] = GlobalMember.Global.stage_bool[3, i];
        }
        for (int i = 0; i < 500; i++)
        {
            GlobalMember.Global.minidata.stage_4[i] = GlobalMember.Global.stage_bool[4, i];
        }
        for (int i = 0; i < 500; i++)
        {
            GlobalMember.Global.minidata.stage_6[i] = GlobalMember.Global.stage_bool[6, i];
        }
        for (int i = 0; i < 500; i++)
        {
            GlobalMember.Global.minidata.stage_7[i] = GlobalMember.Global.stage_bool[7, i];
        }
        for (int i = 0; i < 500; i++)
        {
            GlobalMember.Global.minidata.stage_8[i] = GlobalMember.Global.stage_bool[8, i];
        }
        for (int i = 0; i < 500; i++)
        {
            GlobalMember.Global.minidata.stage_9[i] = GlobalMember.Global.stage_bool[9, i];
        }
        for (int i = 0; i < 500; i++)
        {
            GlobalMember.Global.minidata.stage_10[i] = GlobalMember.Global.stage_bool[10, i];
        }
        for (int i = 0; i < 500; i++)
        {
            GlobalMember.Global.minidata.stage_11[i] = GlobalMember.Global.stage_bool[11, i];
        }
    }

    public void Save_Data()
    {
        // Copies Global's save-point statics into the serialized save_data, then writes it under
        // savedata_ plus the slot number.
        save_data.save_bool = GlobalMember.Global.save_bool;
        save_data.save_stage_num = GlobalMember.Global.save_stage_num;
        save_data.save_map_num = GlobalMember.Global.save_map_num;
        save_data.save_point = GlobalMember.Global.save_point;
        save_data.open_door_num = GlobalMember.Global.open_door_num;
        save_data.key_num = GlobalMember.Global.key_num;
        save_data. boss_key= GlobalMember.Global.boss_key;
        save_data.key= GlobalMember.Global.key;
        save_data.boss_key_bool= GlobalMember.Global.boss_key_bool;
        save_data.boss_door_bool= GlobalMember.Global.boss_door_bool;
        save_data.Treasure_Box_bool = GlobalMember.Global.Treasure_Box_bool;
        save_data.lever_bool = GlobalMember.Global.lever_bool;

        string saveKey = "savedata_" + string.Format("{0}", GlobalMember.Global.datanum);

        string jsonText = JsonUtility.ToJson(save_data);
        PlayerPrefs.SetString(saveKey, jsonText);
        PlayerPrefs.Save();
    }
}
