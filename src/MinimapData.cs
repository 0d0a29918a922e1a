/*
 * Serializable set of 500 flags for each of stages 1-4 and 6-11, filled from Global.stage_bool and
 * saved by GM.
 */
using UnityEngine;

[System.Serializable]
public class MinimapData
{
    public bool[] stage_1=new bool[500];

    public bool[] stage_2=new bool[500];

    public bool[] stage_3=new bool[500];

    public bool[] stage_4=new bool[500];
    
    public bool[] stage_6=new bool[500];

    public bool[] stage_7=new bool[500];

    public bool[] stage_8=new bool[500];

    public bool[] stage_9=new bool[500];

    public bool[] stage_10=new bool[500];

    public bool[] stage_11=new bool[500];
}
