/*
 * Fills one field of an item information panel for the item chosen in
 * GlobalMember.Global.item_kind and item_num. Awake maps the object's name to a field number, and
 * for some fields caches label text from the global etc_text table. The image field draws through
 * a SpriteRenderer; every other field uses a TextMesh. Trans_infor writes the field for the
 * current selection, taking names, descriptions and stats from the global item tables and
 * reinforcement levels from the my*_int arrays. dis_go blanks it. item_kind runs 0 weapon, 1
 * clothes, 2 accessory, 3 other item.
 */
using UnityEngine;

public class item_infor : MonoBehaviour
{
    private TextMesh textmesh;
    private SpriteRenderer spriteRenderer;
    /// <summary>
    /// Set in Awake from the object's name; a name outside the switch leaves it at 0, the name
    /// field.
    /// </summary>
    private int infor_child_num;
    /// <summary>
    /// Sprites for the image field, indexed by item_num within each kind.
    /// </summary>
    public Sprite[] sword = new Sprite[31];
    public Sprite[] cloth = new Sprite[31];
    public Sprite[] accessory = new Sprite[20];
    public Sprite[] other = new Sprite[9];

    /// <summary>
    /// Cached label text whose slots mean different things per field. For "spec", slot 0 prefixes
    /// the weapon's Min~Max and slot 1 the clothes' Def; for "spec_add", slot 2 prefixes Speed and
    /// slot 3 prefixes Dex.
    /// </summary>
    private string[] infor_text = new string[4];


    void Awake()
    {
        switch (gameObject.name)
        {
            case "name": infor_child_num = 0;  break;
            case "explain": infor_child_num = 1; break;
            case "image": infor_child_num = 2; break;
            case "spec": infor_child_num = 3;
                infor_text[0] = GlobalMember.Global.etc_text[82];
                infor_text[1] = GlobalMember.Global.etc_text[83];
                infor_text[2] = GlobalMember.Global.etc_text[84];
                infor_text[3] = GlobalMember.Global.etc_text[22];  break;
            case "equip": infor_child_num = 4;
                infor_text[0] = GlobalMember.Global.etc_text[26];
                infor_text[1] = GlobalMember.Global.etc_text[80]; break;
            case "spec_add": infor_child_num = 5;
                infor_text[0] = GlobalMember.Global.etc_text[82];
                infor_text[1] = GlobalMember.Global.etc_text[83];
                infor_text[2] = GlobalMember.Global.etc_text[84];
                infor_text[3] = GlobalMember.Global.etc_text[22]; 
                break;
            case "spec_plus": infor_child_num = 6; break;
            case "reinforce":infor_child_num = 7;
                infor_text[0] = GlobalMember.Global.etc_text[26];
                infor_text[1] = GlobalMember.Global.etc_text[49]; 
                break;
            case "buy":infor_child_num = 8; break;
            case "alchemy":infor_child_num = 9;
                infor_text[0] = GlobalMember.Global.etc_text[26];
                infor_text[1] = GlobalMember.Global.etc_text[8]; break;
        }
        // Only the image field looks up a SpriteRenderer; every other field needs a TextMesh on
        // the same object.
        if (infor_child_num == 2)
            spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        else
            textmesh = gameObject.GetComponent<TextMesh>();
    }

    /// <summary>
    /// Blanks the display so a reopened panel shows nothing until Trans_infor runs again.
    /// </summary>
    public void dis_go()
    {
        if (infor_child_num == 2)
            spriteRenderer.sprite = null;
        else
            textmesh.text = null;
    }

    /// <summary>
    /// A field or kind with no case here (such as field 8, "buy") keeps whatever it showed before.
    /// </summary>
    public void Trans_infor()
    {
        switch (infor_child_num)
        {
            case 0: switch (GlobalMember.Global.item_kind)
                {
                    case 0: textmesh.text = GlobalMember.Global.weapon[GlobalMember.Global.item_num].Name; break;
                    case 1: textmesh.text = GlobalMember.Global.clothes[GlobalMember.Global.item_num].Name; break;
                    case 2: textmesh.text = GlobalMember.Global.accessory[GlobalMember.Global.item_num].Name; break;
                    case 3: textmesh.text = GlobalMember.Global.item[GlobalMember.Global.item_num].Name; break;
                }
                break;
            case 1: switch (GlobalMember.Global.item_kind)
                {
                    case 0: textmesh.text = GlobalMember.Global.weapon[GlobalMember.Global.item_num].Explain; break;
                    case 1: textmesh.text = GlobalMember.Global.clothes[GlobalMember.Global.item_num].Explain; break;
                    case 2: textmesh.text = GlobalMember.Global.accessory[GlobalMember.Global.item_num].Explain; break;
                    case 3: textmesh.text = GlobalMember.Global.item[GlobalMember.Global.item_num].Explain; break;
                }
                break;
            case 2: switch (GlobalMember.Global.item_kind)
                {
                    case 0: spriteRenderer.sprite = sword[GlobalMember.Global.item_num]; break;
                    case 1: spriteRenderer.sprite = cloth[GlobalMember.Global.item_num]; break;
                    case 2: spriteRenderer.sprite = accessory[GlobalMember.Global.item_num]; break;
                    case 3: spriteRenderer.sprite = other[GlobalMember.Global.item_num]; break;
                }
                break;
            case 3:
                // Weapon, clothes and other item stats are drawn at this offset; accessories shift
                // slightly further left below.
                transform.localPosition = new Vector3(-1.91f, -0.95f, -0.01f);
                switch (GlobalMember.Global.item_kind)
                {
                    // Weapon stat reads as label, " : ", Min, "~", Max, then a newline, e.g.
                    // "label : 3~7".
                    case 0: textmesh.text = infor_text[0] + " : " + GlobalMember.Global.weapon[GlobalMember.Global.item_num].Min + "~"
                            + GlobalMember.Global.weapon[GlobalMember.Global.item_num].Max + "\n"; break;
                    case 1: textmesh.text = infor_text[1] + " : " + GlobalMember.Global.clothes[GlobalMember.Global.item_num].Def + "\n"; break;
                    case 2: textmesh.text = GlobalMember.Global.accessory[GlobalMember.Global.item_num].Ability;
                        transform.localPosition = new Vector3(-2.1f, -0.95f, -0.01f);
                        break;
                    case 3: textmesh.text = GlobalMember.Global.item[GlobalMember.Global.item_num].Performance; break;
                }
                break;
            // The equip field shows infor_text[0] for other items and infor_text[1] for weapons,
            // clothes and accessories.
            case 4: 
                if(GlobalMember.Global.item_kind == 3)
                    textmesh.text = infor_text[0];
                else
                     textmesh.text = infor_text[1]; 
                break;
            case 5: switch (GlobalMember.Global.item_kind)
                {
                    case 0:
                        if (GlobalMember.Global.weapon[GlobalMember.Global.item_num].Speed >= 0)
                            textmesh.text = infor_text[2] + " : " + GlobalMember.Global.weapon[GlobalMember.Global.item_num].Speed; 
                        else
                            textmesh.text = infor_text[2] + " : " + GlobalMember.Global.weapon[GlobalMember.Global.item_num].Speed; break;
                    case 1: 
                        // Dex gets an explicit "+" when zero or positive; a negative value carries
                        // its own minus sign, so 3 shows "+3" and -2 shows "-2".
                        if (GlobalMember.Global.clothes[GlobalMember.Global.item_num].Dex >= 0)
                            textmesh.text = infor_text[3] + " : +" + GlobalMember.Global.clothes[GlobalMember.Global.item_num].Dex; 
                        else
                            textmesh.text = infor_text[3] + " : " + GlobalMember.Global.clothes[GlobalMember.Global.item_num].Dex; 
                        break;
                }
                break;
            case 6:
                // When the panel's grandparent is "shop", no bonus text is written and the field
                // keeps its previous contents.
                if(transform.parent.parent.name != "shop")
                { 
                    switch (GlobalMember.Global.item_kind)
                    {
                        // Weapon and clothes bonuses are twice the reinforcement level, e.g. level
                        // 3 shows "(+6)", drawn in a per-kind colour and position.
                        case 0: textmesh.text = "(+" + GlobalMember.Global.myWeapon_int[GlobalMember.Global.item_num] * 2 + ")";
                                textmesh.color = new Color(0.95686275f, 0.47058824f, 0.09019608f);
                            transform.localPosition = new Vector3(-0.6f, -0.8f, -0.01f);
                                break;
                        case 1: textmesh.text = "(+" + GlobalMember.Global.myClothes_int[GlobalMember.Global.item_num] * 2 + ")";
                            textmesh.color = new Color(0.9019608f, 0.9137255f, 0.12156863f);
                            transform.localPosition = new Vector3(-0.85f, -0.8f, -0.01f);
                            break;
                        case 2:
                            accessory_plus();
                            break;
                        case 3:
                            if (GlobalMember.Global.item_num == 0)
                            {
                                // Only other item 0 gets a bonus, five times its myItem_int level,
                                // e.g. level 2 shows "(+10)"; every other item leaves the field
                                // unchanged.
                                textmesh.text = "(+" + GlobalMember.Global.myItem_int[GlobalMember.Global.item_num] * 5 + ")";
                                textmesh.color = new Color(0.9019608f, 0.9137255f, 0.12156863f);
                                transform.localPosition = new Vector3(-0.65f, -0.95f, -0.01f);
                            }
                            break;
                    }
                }
                break;
            case 7:
                // The reinforce field shows infor_text[0] for accessories and other items, and
                // infor_text[1] for weapons and clothes.
                if(GlobalMember.Global.item_kind == 3 || GlobalMember.Global.item_kind == 2 )
                    textmesh.text = infor_text[0];
                else
                    textmesh.text = infor_text[1];
                break;
            // The alchemy field shows infor_text[1] for accessories and for other item 0, and
            // infor_text[0] for everything else.
            case 9: switch (GlobalMember.Global.item_kind)
                {
                    case 2: textmesh.text = infor_text[1]; break;
                    case 3: if (GlobalMember.Global.item_num == 0)
                            textmesh.text = infor_text[1];
                        else
                            textmesh.text = infor_text[0];
                        break;
                    default: textmesh.text = infor_text[0]; break;
                }
                break;
        }
    }
    /// <summary>
    /// An accessory bonus is its reinforcement level times a factor chosen per accessory number.
    /// For example, accessory 3 at level 5 shows "(+10)" and accessory 4 at level 5 shows "(+20)".
    /// </summary>
    void accessory_plus()
    {
        textmesh.color = new Color(0.9019608f, 0.9137255f, 0.12156863f);
        // Sets the colour, plain-level text and position first, so accessories numbered 12 and up
        // keep the plain level.
        textmesh.text = "(+" + GlobalMember.Global.myAccessory_int[GlobalMember.Global.item_num] + ")";
        transform.localPosition = new Vector3(-0.65f, -0.95f, -0.01f);
        // Factors: accessories 0, 8, 10 and 11 use the level as is; 1 and 6 use ×0.02; 2 uses
        // ×0.2; 3 and 9 use ×2; 4 uses ×4; 5 uses ×1.4; 7 uses ×0.4.
        switch (GlobalMember.Global.item_num)
        {
            case 0: textmesh.text = "(+" + GlobalMember.Global.myAccessory_int[GlobalMember.Global.item_num] + ")"; break;
            case 1: textmesh.text = "(+" + GlobalMember.Global.myAccessory_int[GlobalMember.Global.item_num] * 0.02f + ")"; break;
            case 2: textmesh.text = "(+" + GlobalMember.Global.myAccessory_int[GlobalMember.Global.item_num] * 0.2f + ")"; break;
            case 3: textmesh.text = "(+" + GlobalMember.Global.myAccessory_int[GlobalMember.Global.item_num] * 2 + ")"; break;
            case 4: textmesh.text = "(+" + GlobalMember.Global.myAccessory_int[GlobalMember.Global.item_num] * 4 + ")"; break;
            case 5: textmesh.text = "(+" + GlobalMember.Global.myAccessory_int[GlobalMember.Global.item_num] * 1.4 + ")"; break;
            case 6: textmesh.text = "(+" + GlobalMember.Global.myAccessory_int[GlobalMember.Global.item_num] * 0.02f + ")"; break;
            case 7: textmesh.text = "(+" + GlobalMember.Global.myAccessory_int[GlobalMember.Global.item_num] * 0.4f + ")"; break;
            case 8: textmesh.text = "(+" + GlobalMember.Global.myAccessory_int[GlobalMember.Global.item_num] + ")"; break;
            case 9: textmesh.text = "(+" + GlobalMember.Global.myAccessory_int[GlobalMember.Global.item_num] * 2 + ")"; break;
            case 10:textmesh.text = "(+" + GlobalMember.Global.myAccessory_int[GlobalMember.Global.item_num] + ")"; break;
            case 11:textmesh.text = "(+" + GlobalMember.Global.myAccessory_int[GlobalMember.Global.item_num] + ")"; break;
            default: break;
        }
    }
}
