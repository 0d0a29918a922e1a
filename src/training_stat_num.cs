/*
 * Shows one stat's current level as a number, picked by the object's name. It is drawn in Start
 * and redrawn by training_plus after each upgrade.
 */
using UnityEngine;
using UnityEngine.UI;

public class training_stat_num : MonoBehaviour
{
    TextMesh textmesh;

    private void Awake()
    {
        textmesh = gameObject.GetComponent<TextMesh>();
    }

    void Start()
    {
        trans_num();
    }

    public void trans_num()
    {

        // Names other than the four listed leave the text unchanged.
        switch (name)
        {
            case "Str_P":
                textmesh.text = string.Format("{0}", GlobalMember.Global.dorothyData.Str);
                break;
            case "Dex_P":
                textmesh.text = string.Format("{0}", GlobalMember.Global.dorothyData.Dex);
                break;
            case "Helth_P":
                textmesh.text = string.Format("{0}", GlobalMember.Global.dorothyData.Health);
                break;
            case "Stamina_P":
                textmesh.text = string.Format("{0}", GlobalMember.Global.dorothyData.Stamina);
                break;
        }
    }
}
