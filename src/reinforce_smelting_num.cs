/*
 * Counts down the pours left for the selected item. init sets the count to that piece's level plus
 * one, read from the array that item_kind picks, and each trans takes one off. Both write the
 * number to this TextMesh and the shadow on child 0.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// Pour counter: the selected item's level + 1 pours, one counted off per press.
/// </summary>
public class reinforce_smelting_num : MonoBehaviour
{
    int num;
    private TextMesh textmesh;
    private StringBuilder text = new StringBuilder(4);

    void Awake()
    {
        textmesh = GetComponent<TextMesh>();
    }

    /// <summary>
    /// An unknown item_kind keeps the previous count, or 0 before any init.
    /// </summary>
    public void init()
    {
        switch (GlobalMember.Global.item_kind)
        {
            // A weapon at level 2 starts the count at 3.
            case 0: num = GlobalMember.Global.myWeapon_int[GlobalMember.Global.item_num] + 1; break;
            case 1: num = GlobalMember.Global.myClothes_int[GlobalMember.Global.item_num] + 1; break;
            case 2: num = GlobalMember.Global.myAccessory_int[GlobalMember.Global.item_num] + 1; break;
            case 3: num = GlobalMember.Global.myItem_int[GlobalMember.Global.item_num] + 1; break;
        }
        show();
    }

    public void trans()
    {
        num--;
        show();
    }

    void show()
    {
        text.Remove(0, text.Length);
        text.AppendFormat("{0:D}", num);
        textmesh.text = text.ToString();
        transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_text(text.ToString());
    }
}
