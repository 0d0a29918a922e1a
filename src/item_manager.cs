/*
 * Fills a 25-slot inventory grid of child objects with one kind of item at a time: weapons,
 * clothes, accessories or other items. Each insert method tags every slot with its kind. It then
 * asks a slot's Dorothy_inven to show the item image, and that slot's item_buildup child to show a
 * level or a count. Start shows weapons; the other lists appear only when their insert method is
 * called.
 */
using UnityEngine;

public class item_manager : MonoBehaviour
{
    void Start()
    {
        sword_insert();
    }
    /// <summary>
    /// Each insert method first clears all 25 slots, then packs the owned entries (value above -1)
    /// to the front in index order. E.g. levels {2, -1, 0} put weapon 0 (+2) in slot 0 and weapon 2
    /// (+0) in slot 1.
    /// In the shop (parent "shop") the first three list only the rows below, unowned ones unlabelled.
    /// </summary>
    // What item_buy sells: the rows its switches save.
    static readonly int[] weapon_sold = { 1, 2, 3, 11, 12, 21, 22, 23, 24 }, clothes_sold = { 2, 3, 4, 11, 12, 13, 14, 21, 22, 23 }, accessory_sold = { 5, 7 };
    public void sword_insert()
    {
        for(int i = 0; i < 25; i++)
        {
            transform.GetChild(i).gameObject.GetComponent<Dorothy_inven>().init();
            transform.GetChild(i).gameObject.GetComponent<Dorothy_inven>().item_kind = 0;
            transform.GetChild(i).GetChild(0).gameObject.GetComponent<item_buildup>().init();

        }
        int k = 0;
        for (int i = 0; i<25; i++)
        {
            // Outside the shop, this reads myWeapon_int up to index 24, so the array must hold at
            // least 25 entries.
            if(transform.parent.name == "shop" ? System.Array.IndexOf(weapon_sold, i) > -1 : GlobalMember.Global.myWeapon_int[i] > -1)
            {
                transform.GetChild(k).gameObject.GetComponent<Dorothy_inven>().image_get(i);
                // The Max clamp only matters in the shop, since outside it only entries above -1
                // reach this line.
                transform.GetChild(k).GetChild(0).gameObject.GetComponent<item_buildup>().buildup_num(Mathf.Max(GlobalMember.Global.myWeapon_int[i], 0));
                k++;
            }
        }
    }

    public void clothes_insert()
    {
        for (int i = 0; i < 25; i++)
        {
            transform.GetChild(i).gameObject.GetComponent<Dorothy_inven>().init();
            transform.GetChild(i).gameObject.GetComponent<Dorothy_inven>().item_kind = 1;
            transform.GetChild(i).GetChild(0).gameObject.GetComponent<item_buildup>().init();
        }
        int k = 0;
        for (int i = 0; i < 25; i++)
        {
            // Same shop or ownership test as for weapons, using the clothes list and
            // myClothes_int.
            if (transform.parent.name == "shop" ? System.Array.IndexOf(clothes_sold, i) > -1 : GlobalMember.Global.myClothes_int[i] > -1)
            {
                transform.GetChild(k).gameObject.GetComponent<Dorothy_inven>().image_get(i);
                transform.GetChild(k).GetChild(0).gameObject.GetComponent<item_buildup>().buildup_num(Mathf.Max(GlobalMember.Global.myClothes_int[i], 0));
                k++;
            }
        }
    }
    public void accessory_insert()
    {
        for (int i = 0; i < 25; i++)
        {
            transform.GetChild(i).gameObject.GetComponent<Dorothy_inven>().init();
            transform.GetChild(i).gameObject.GetComponent<Dorothy_inven>().item_kind = 2;
            transform.GetChild(i).GetChild(0).gameObject.GetComponent<item_buildup>().init();
        }
        int k = 0;
        for (int i = 0; i < 25; i++)
        {
            // Same test again, using the accessory list and myAccessory_int.
            if (transform.parent.name == "shop" ? System.Array.IndexOf(accessory_sold, i) > -1 : GlobalMember.Global.myAccessory_int[i] > -1)
            {
                transform.GetChild(k).gameObject.GetComponent<Dorothy_inven>().image_get(i);
                transform.GetChild(k).GetChild(0).gameObject.GetComponent<item_buildup>().buildup_num(Mathf.Max(GlobalMember.Global.myAccessory_int[i], 0));
                k++;
            }
        }
    }

    /// <summary>
    /// Has no shop branch; other items are always listed from what the player holds.
    /// </summary>
    public void item_insert()
    {
        for (int i = 0; i < 25; i++)
        {
            transform.GetChild(i).gameObject.GetComponent<Dorothy_inven>().init();
            transform.GetChild(i).gameObject.GetComponent<Dorothy_inven>().item_kind = 3;
            transform.GetChild(i).GetChild(0).gameObject.GetComponent<item_buildup>().init();
        }
        int k = 0;
        // Other items use fixed image rows: 0 the potion, shown with its level unless it is -1; 1
        // reinforce stones; and 2 revival stones. Both stone rows show their counts, and only when
        // above zero. E.g. no potion and 3 reinforce stones puts the stones in slot 0.
        if (GlobalMember.Global.myItem.potion != -1)
        {
            transform.GetChild(k).gameObject.GetComponent<Dorothy_inven>().image_get(0);
            transform.GetChild(k).GetChild(0).gameObject.GetComponent<item_buildup>().buildup_num(GlobalMember.Global.myItem.potion);
            k++;
        }
        if(GlobalMember.Global.myItem.reinforce_stone > 0)
        {
            transform.GetChild(k).gameObject.GetComponent<Dorothy_inven>().image_get(1);
            transform.GetChild(k).GetChild(0).gameObject.GetComponent<item_buildup>().item_num(GlobalMember.Global.myItem.reinforce_stone);
            k++;
        }
        if(GlobalMember.Global.myItem.revival_stone > 0)
        {
            transform.GetChild(k).gameObject.GetComponent<Dorothy_inven>().image_get(2);
            transform.GetChild(k).GetChild(0).gameObject.GetComponent<item_buildup>().item_num(GlobalMember.Global.myItem.revival_stone);
            k++;
        }
    }
    
}
