using UnityEngine;

/// <summary>
/// One field of the quest reward panel: a number or item name on a TextMesh, or the item picture on
/// a SpriteRenderer. Kinds are 0 weapon, 1 clothes, 2 accessory, 3 item, as in item_infor.
/// </summary>
public class reward : MonoBehaviour
{
    public Sprite[] sword = new Sprite[31];
    public Sprite[] cloth = new Sprite[31];
    public Sprite[] accessory = new Sprite[31];
    public Sprite[] other = new Sprite[20];

    public void trans_num(string num)
    {
        GetComponent<TextMesh>().text = num;
    }

    public void trans_image(int kind, int num)
    {
        switch (kind)
        {
            case 0: GetComponent<SpriteRenderer>().sprite = sword[num]; break;
            case 1: GetComponent<SpriteRenderer>().sprite = cloth[num]; break;
            case 2: GetComponent<SpriteRenderer>().sprite = accessory[num]; break;
            case 3: GetComponent<SpriteRenderer>().sprite = other[num]; break;
        }
    }

    public void trans_text(int kind, int num)
    {
        switch (kind)
        {
            case 0: GetComponent<TextMesh>().text = GlobalMember.Global.weapon[num].Name; break;
            case 1: GetComponent<TextMesh>().text = GlobalMember.Global.clothes[num].Name; break;
            case 2: GetComponent<TextMesh>().text = GlobalMember.Global.accessory[num].Name; break;
            case 3: GetComponent<TextMesh>().text = GlobalMember.Global.item[num].Name; break;
        }
    }
}
