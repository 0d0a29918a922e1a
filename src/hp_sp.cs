/*
 * Holds current and maximum health and stamina and redraws the bar it is attached to. Setting a
 * new maximum also refills the matching current value.
 */
using UnityEngine;

public class hp_sp : MonoBehaviour
{
    public float hp;
    public float Maxhp;
    public float sp;
    public float Maxsp;

    public float hp_Max_scale;
    public float sp_Max_scale;

    public float x;

    private void Awake()
    {
        Maxhp = 50;
        Maxsp = 20;
        hp = Maxhp;
        sp = Maxsp;
    }

    void Start()
    {
    }

    public void get_maxhp(float new_hp)
    {
        Maxhp = new_hp;
        hp = Maxhp;
    }

    public void get_maxsp(float new_sp)
    {
        Maxsp = new_sp;
        sp = Maxsp;
    }

    public void trans_hp_bar()
    {
        // Width is hp/Maxhp times hp_Max_scale, and x moves back from x by the lost fraction times
        // hp_Max_scale times 0.43. For example, hp 25 of 50 with scale 1 gives width 0.5 and x
        // minus 0.215.
        gameObject.transform.localPosition = new Vector3(x - ((Maxhp - hp) / Maxhp * hp_Max_scale * 0.43f), 0, -0.1f);
        gameObject.transform.localScale = new Vector3((hp / Maxhp) * hp_Max_scale, 1, 1);
    }

    public void trans_sp_bar()
    {
        // The same rule for stamina, using sp_Max_scale.
        gameObject.transform.localPosition = new Vector3(x - ((Maxsp - sp) / Maxsp * sp_Max_scale * 0.43f), 0, -0.1f);
        gameObject.transform.localScale = new Vector3((sp / Maxsp) * sp_Max_scale, 1, 1);
    }
}
