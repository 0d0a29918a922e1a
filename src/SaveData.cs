/*
 * Serializable snapshot of save-point, key, door, treasure box and lever state, which GM.Save_Data
 * copies from Global and writes to PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class SaveData
{
    public bool save_bool;

    public int save_stage_num;

    public int save_map_num;

    public Vector3 save_point;

    public int open_door_num;

    public int key_num;

    public bool boss_key;

    public bool key;

    public bool boss_key_bool;

    public bool boss_door_bool;

    public bool[] Treasure_Box_bool = new bool[10];
    public bool[] lever_bool = new bool[10];

}
