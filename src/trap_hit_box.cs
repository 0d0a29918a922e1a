/*
 * Sets the damage a trap hitbox deals from the name of its parent object, once in Awake.
 */
using UnityEngine;

public class trap_hit_box : MonoBehaviour {
    public int Damage;

    private void Awake()
    {
        Damage_select();
    }

    //트랩의 hit박스의 부모 오브젝트 이름을 통해 어떤 오브젝트의 hit박스인지 구별
    // 등장하는 맵마다, 오브젝트마다 계산해놓은 데미지값들
    private void Damage_select()
    {
        // iron_trap and iron_spike hit harder from stage 5 on, judged by stage_num at Awake time.
        // For example, iron_spike deals 15 on stage 4 and 25 on stage 5. A parent name not listed
        // keeps the Damage set in the inspector.
        switch (transform.parent.name)
        {
            case "move_spike":
                Damage = 20;
                break;
            case "iron_trap":
                if(GlobalMember.Global.stage_num < 5)
                {
                    Damage = 20;
                }
                else
                {
                    Damage = 30;
                }

                break;
            case "column":
                Damage = 15;
                break;
            case "log":
                Damage = 25;
                break;
            case "iron_spike":
                if (GlobalMember.Global.stage_num < 5)
                {
                    Damage = 15;
                }
                else
                {
                    Damage = 25;
                }
                break;
            case "mace":
                Damage = 30;
                break;
            case "arrow_trap":
                Damage = 25;
                break;
            case "log_up":
                Damage = 40;
                break;
        }
    }
}
