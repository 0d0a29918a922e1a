/*
 * Runs the light spawner on stages 0 to 4, each with its own spawn-gap range in tenths of a
 * second.
 */
using UnityEngine;

public class light_manager : map_effect_manager
{
    int min_time;
    int max_time;

    private void Start()
    {
        switch (GlobalMember.Global.stage_num)
        {
            case 0:
                min_time = 15;
                max_time = 30;
                break;

            case 1:
                min_time = 5;
                max_time = 10;
                break;

            case 2:
                min_time = 10;
                max_time = 20;
                break;
            case 3:
                min_time = 20;
                max_time = 40;
                break;
            case 4:
                min_time = 5;
                max_time = 10;
                break;

            default:
                break;
        }

        // Other stages leave min_time at 0 and spawn nothing; stage 2 passes 10 and 20, giving
        // waits of 1.0–1.9 s.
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
