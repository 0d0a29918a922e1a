/*
 * Stretches a health or stamina background bar to match the stats. Each Health point adds 5 to a
 * base of 50, and each Stamina point adds 2 to a base of 20. The bar scales by current over base.
 * Only an object named "hp_background" uses health; any other name uses stamina.
 */
using UnityEngine;

public class hp_sp_back : MonoBehaviour
{
    public float basis_hp;
    public float basis_sp;

    public float current_hp;
    public float current_sp;

    void Start()
    {
        basis_hp = 50f;
        basis_sp = 20f;

        trans_bar();
    }

    public void trans_bar()
    {
        current_hp = basis_hp + GlobalMember.Global.dorothyData.Health * 5;
        current_sp = basis_sp + GlobalMember.Global.dorothyData.Stamina * 2;

        if(transform.name == "hp_background")
        {
            // For example, Health 10 gives 100 hp, scale 2 and x 0.63: each extra base-length of
            // health shifts the bar by 0.63.
            gameObject.transform.localPosition = new Vector3(((current_hp - basis_hp) / basis_hp) * 0.63f, 0, -0.1f);
            gameObject.transform.localScale = new Vector3((current_hp / basis_hp), 1, 1);
        }

        else
        {
            // Stretched as the health branch: Stamina 5 gives sp 30, scale 1.5 and x 0.315.
            gameObject.transform.localPosition = new Vector3(((current_sp - basis_sp) / basis_sp) * 0.63f, 0, -0.1f);
            gameObject.transform.localScale = new Vector3(current_sp / basis_sp, 1, 1);
        }
    }
}
