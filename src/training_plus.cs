/*
 * Handles taps on the four stat-upgrade buttons, chosen by GameObject name. A tap first checks
 * that Dorothy's Soul covers the cost, 10 × 1.2^level truncated to int. If it does, the cost is
 * paid, the level is raised and the data is saved through GM. That stat's number and cost labels
 * are then refreshed, the floating result text is shown, and PlayerController recomputes the
 * affected values. If Soul is short, the warning balloon is shown with message 0.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class training_plus : MonoBehaviour
{
    public Transform _stat_num, _soul_cost;
    public GameObject _result, _GM, _warning_balloon, _soul;
    public GameObject _bar;

    public GameObject _Dorothy;

    private void Awake()
    {
        _Dorothy = GameObject.Find("Dorothy");
    }

    void OnMouseUpAsButton()
    {
        switch (name)
        {
            case "Str_plus":

                // The cost uses the level before the increment, matching what training_soul_cost
                // shows. For example, Str 0 costs 10, Str 1 costs 12, Str 5 costs (int)24.88 = 24,
                // and Str 10 costs (int)61.9 = 61.
                if (GlobalMember.Global.dorothyData.Soul >= (int)(10 * Math.Pow(1.2f, GlobalMember.Global.dorothyData.Str)))
                {
                    GlobalMember.Global.dorothyData.Soul -= (int)(10 * Math.Pow(1.2f, GlobalMember.Global.dorothyData.Str));
                    GlobalMember.Global.dorothyData.Str++;
                    _GM.GetComponent<GM>().SaveData();

                    // Children 0 to 3 of _stat_num and _soul_cost must follow the order Str, Dex,
                    // Helth, Stamina, and trans_result takes the same index.
                    _stat_num.GetChild(0).gameObject.GetComponent<training_stat_num>().trans_num();

                    _soul_cost.GetChild(0).gameObject.GetComponent<training_soul_cost>().trans_cost();

                    _result.SetActive(true);
                    _result.GetComponent<training_result>().trans_result(0);

                    // Str refreshes through basis_atk_def_init and Dex through basis_speed_init.
                    // Helth and Stamina instead redraw the HP/SP bar and call hp_sp_init(true).
                    _Dorothy.GetComponent<PlayerController>().basis_atk_def_init();
                }
                else
                {
                    warning_up();
                }

                break;

            case "Dex_plus":

                if (GlobalMember.Global.dorothyData.Soul >= (int)(10 * Math.Pow(1.20f, GlobalMember.Global.dorothyData.Dex)))
                {
                    GlobalMember.Global.dorothyData.Soul -= (int)(10 * Math.Pow(1.2f, GlobalMember.Global.dorothyData.Dex));
                    GlobalMember.Global.dorothyData.Dex++;
                    _GM.GetComponent<GM>().SaveData();

                    _stat_num.GetChild(1).gameObject.GetComponent<training_stat_num>().trans_num();

                    _soul_cost.GetChild(1).gameObject.GetComponent<training_soul_cost>().trans_cost();

                    _result.SetActive(true);
                    _result.GetComponent<training_result>().trans_result(1);
                    _Dorothy.GetComponent<PlayerController>().basis_speed_init();
                }
                else
                {
                    warning_up();
                }

                break;
            case "Helth_plus":

                if (GlobalMember.Global.dorothyData.Soul >= (int)(10 * Math.Pow(1.2f, GlobalMember.Global.dorothyData.Health)))
                {
                    GlobalMember.Global.dorothyData.Soul -= (int)(10 * Math.Pow(1.2f, GlobalMember.Global.dorothyData.Health));
                    GlobalMember.Global.dorothyData.Health++;
                    _GM.GetComponent<GM>().SaveData();

                    _stat_num.GetChild(2).gameObject.GetComponent<training_stat_num>().trans_num();

                    _soul_cost.GetChild(2).gameObject.GetComponent<training_soul_cost>().trans_cost();

                    _result.SetActive(true);
                    _result.GetComponent<training_result>().trans_result(2);
                    _bar.GetComponent<hp_sp_manager>().trans_bar();
                    _Dorothy.GetComponent<PlayerController>().hp_sp_init(true);
                }
                else
                {
                    warning_up();
                }

                break;
            case "Stamina_plus":

                if (GlobalMember.Global.dorothyData.Soul >= (int)(10 * Math.Pow(1.2f, GlobalMember.Global.dorothyData.Stamina)))
                {
                    GlobalMember.Global.dorothyData.Soul -= (int)(10 * Math.Pow(1.2f, GlobalMember.Global.dorothyData.Stamina));
                    GlobalMember.Global.dorothyData.Stamina++;
                    _GM.GetComponent<GM>().SaveData();

                    _stat_num.GetChild(3).gameObject.GetComponent<training_stat_num>().trans_num();

                    _soul_cost.GetChild(3).gameObject.GetComponent<training_soul_cost>().trans_cost();

                    _result.SetActive(true);
                    _result.GetComponent<training_result>().trans_result(3);

                    _bar.GetComponent<hp_sp_manager>().trans_bar();

                    _Dorothy.GetComponent<PlayerController>().hp_sp_init(true);
                }
                else
                {
                    warning_up();
                }

                break;
        }
    }

    /// <summary>
    /// text_num must be set before SetActive, because warning_text reads it in OnEnable.
    /// </summary>
    void warning_up()
    {
        _warning_balloon.transform.GetChild(0).gameObject.GetComponent<warning_text>().text_num = 0;
        _warning_balloon.SetActive(true);
    }
}
