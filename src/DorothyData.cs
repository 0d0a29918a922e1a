/*
 * Serializable record of one save slot's character stats, play time and quest progress, which GM
 * fills for a new game and saves and loads as JSON through PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class DorothyData
{
    public int Soul;

    public int Str;

    public int Dex;

    public int Health;

    public int Stamina;

    public int Time;

    public int tutorial;

    public int reinforce_stone;

    public int main_q_num;

    public int main_q_state;

    public int[] sub_q_num = new int[4];

    public int[] sub_q_ing = new int[4];

    public int[] sub_q_state = new int[4];

    public int epic_talk_num;

    public bool epic_talk_bool;

    public int special_scene_num;
}
