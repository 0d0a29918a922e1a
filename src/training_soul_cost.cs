/*
 * Shows the Soul cost of one stat's next level, chosen by the object's name. It uses the same 10 ×
 * 1.2^level formula that training_plus charges. Start draws it, and training_plus calls trans_cost
 * after each purchase.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class training_soul_cost : MonoBehaviour
{
    TextMesh textmesh;

    private void Awake()
    {
        textmesh = gameObject.GetComponent<TextMesh>();
    }

    void Start()
    {
        trans_cost();
    }

    public void trans_cost()
    {
        switch (name)
        {
            case "Str_cost":
                // For example, Dex 3 gives (int)(10 × 1.728) = 17, shown as "- 17".
                textmesh.text = "- " + string.Format("{0}", (int)(10 * Math.Pow(1.2f, GlobalMember.Global.dorothyData.Str)));
                break;
            case "Dex_cost":
                textmesh.text = "- " + string.Format("{0}", (int)(10 * Math.Pow(1.2f, GlobalMember.Global.dorothyData.Dex)));
                break;
            case "Helth_cost":
                textmesh.text = "- " + string.Format("{0}", (int)(10 * Math.Pow(1.2f, GlobalMember.Global.dorothyData.Health)));
                break;
            case "Stamina_cost":
                textmesh.text = "- " + string.Format("{0}", (int)(10 * Math.Pow(1.2f, GlobalMember.Global.dorothyData.Stamina)));
                break;
        }
    }

}
