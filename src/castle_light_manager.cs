/*
 * Runs the castle-light spawner only on stages 5 and 6, with spawn gaps set by min_time and
 * max_time in tenths of a second.
 */
using UnityEngine;

public class castle_light_manager : map_effect_manager
{
    int min_time;
    int max_time;

    private void Start()
    {
        switch (GlobalMember.Global.stage_num)
        {
            case 5:
                min_time = 15;
                max_time = 30;
                break;

            case 6:
                min_time = 5;
                max_time = 10;
                break;
            default:
                break;
        }

        // Other stages leave min_time at 0 and spawn nothing; stage 6 passes 5 and 10, giving
        // waits of 0.5–0.9 s.
        if (min_time != 0)
        {
            map_effect_go(min_time, max_time);
        }
    }

    public override void map_effect_go(int min, int max)
    {
        base.map_effect_go(min, max);
    }
}
