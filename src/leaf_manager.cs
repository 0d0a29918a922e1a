/*
 * Runs the leaf spawner on stages 1 to 4, each with its own spawn-gap range in tenths of a second.
 */
using UnityEngine;

public class leaf_manager : map_effect_manager
{
    int min_time;
    int max_time;

    private void Start()
    {
        switch (GlobalMember.Global.stage_num)
        {
            case 1:
                min_time = 25;
                max_time = 45;
                break;

            case 2:
                min_time = 15;
                max_time = 25;
                break;

            case 3:
                min_time = 10;
                max_time = 15;
                break;
            case 4:
                min_time = 20;
                max_time = 35;
                break;
            default:
                break;
        }

        // Other stages leave min_time at 0 and spawn nothing; stage 3 passes 10 and 15, giving
        // waits of 1.0–1.4 s.
        if(min_time != 0)
        {
            map_effect_go(min_time, max_time);
        }
    }

    public override void map_effect_go(int min, int max)
    {
        base.map_effect_go(min, max);
    }
}
