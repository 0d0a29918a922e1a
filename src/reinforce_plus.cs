/*
 * Shows the reinforce level of the item picked by item_kind and item_num as a "+level" label. The
 * same text is copied to the shadow on child 0. An unknown kind reads as level 0.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// "+level" label of the selected item (empty at level 0), with the shadow on child 0.
/// </summary>
public class reinforce_plus : MonoBehaviour
{
    private TextMesh textmesh;
    private StringBuilder text = new StringBuilder(4);

    void Awake()
    {
        textmesh = GetComponent<TextMesh>();
    }

    public void trans()
    {
        int level = 0;
        switch (GlobalMember.Global.item_kind)
        {
            case 0: level = GlobalMember.Global.myWeapon_int[GlobalMember.Global.item_num]; break;
            case 1: level = GlobalMember.Global.myClothes_int[GlobalMember.Global.item_num]; break;
            case 2: level = GlobalMember.Global.myAccessory_int[GlobalMember.Global.item_num]; break;
            case 3: level = GlobalMember.Global.myItem_int[GlobalMember.Global.item_num]; break;
        }
        // Emptying the reused builder keeps text from the previous call out of the label.
        text.Remove(0, text.Length);
        // Level 3 gives "+3". A level of 0, or -1 (the mark of an unowned piece in the ownership
        // arrays), gives an empty label.
        if (level > 0)
        {
            text.Append("+");
            text.AppendFormat("{0:D}", level);
        }
        textmesh.text = text.ToString();
        transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_text(text.ToString());
    }
}
