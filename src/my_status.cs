/*
 * Writes one status value into this object's TextMesh, chosen by the GameObject's name. Attack,
 * defence, HP and SP come from Dorothy's PlayerController, found by name on every call, while
 * strength and dexterity come from the saved character data. A name that matches no case leaves
 * the text as it was.
 */
using UnityEngine;

/// <summary>
/// One line of the status panel, picked by the object's name, read from Dorothy's
/// PlayerController and the character's stats.
/// </summary>
public class my_status : MonoBehaviour
{
    public void trans_status()
    {
        TextMesh textmesh = GetComponent<TextMesh>();
        PlayerController pc = GameObject.Find("Dorothy").GetComponent<PlayerController>();

        switch (name)
        {
            case "Atk":
                textmesh.text = string.Format("{0}", pc.ATK);
                break;
            case "Def":
                textmesh.text = string.Format("{0}", pc.Def);
                break;
            case "Hp":
                // The "0" format prints whole numbers, so a fractional value such as 12.6 shows as
                // 13.
                textmesh.text = string.Format("{0:0}/{1:0}", pc.Hp, pc.MaxHp);
                break;
            case "Sp":
                textmesh.text = string.Format("{0:0}/{1:0}", pc.Sp, pc.MaxSp);
                break;
            case "Str":
                textmesh.text = string.Format("{0}", GlobalMember.Global.dorothyData.Str);
                break;
            case "Dex":
                textmesh.text = string.Format("{0}", GlobalMember.Global.dorothyData.Dex);
                break;
        }
    }
}
