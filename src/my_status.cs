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
                // PlayerController keeps Def private; this is its rule: clothes Def + 2 per level.
                int clothes = GlobalMember.Global.myEquip.Clothes;
                textmesh.text = string.Format("{0}", GlobalMember.Global.clothes[clothes].Def + GlobalMember.Global.myClothes_int[clothes] * 2);
                break;
            case "Hp":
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
