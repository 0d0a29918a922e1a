/*
 * Shows the Soul price of the shop item currently selected in GlobalMember.Global and buys it when
 * clicked. The selection is item_kind (0 weapon, 1 clothes, 2 accessory) plus item_num, which
 * index both the price tables and the *_int ownership arrays that item_data fills, where -1 means
 * not owned. A purchase marks the item as owned in both the named field and the array, saves that
 * category through item_data, deducts the price and then calls GM.SaveData. If a check fails, the
 * warning panel opens instead. Every click, whatever its outcome, hides the parent panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class item_buy : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake from this same object; trans_soul writes the price into it.
    /// </summary>
    private TextMesh textmesh;

    public GameObject _GM;
    public GameObject _item_manager;
    public Transform _reinforce_item_icon;

    /// <summary>
    /// Child of the warning panel; warning_soul and warning_get set its text_num and then activate
    /// its parent.
    /// </summary>
    public GameObject _warning_text;

    void Awake()
    {
        textmesh = transform.GetComponent<TextMesh>();
    }
    
    /// <summary>
    /// Formats the Soul cost of the selected entry as plain text. For item_kind values other than
    /// 0, 1 or 2 the text is left as it was.
    /// </summary>
    public void trans_soul()
    {
        switch (GlobalMember.Global.item_kind)
        {
            case 0:
                textmesh.text = string.Format("{0}", GlobalMember.Global.weapon[GlobalMember.Global.item_num].Soul);
                break;
            case 1:
                textmesh.text = string.Format("{0}", GlobalMember.Global.clothes[GlobalMember.Global.item_num].Soul);
                break;
            case 2:
                textmesh.text = string.Format("{0}", GlobalMember.Global.accessory[GlobalMember.Global.item_num].Soul);
                break;
        }
    }
    /// <summary>
    /// Unity calls this each time the object becomes active, so reopening the panel that
    /// OnMouseDown hid shows the price of the newly selected item.
    /// </summary>
    private void OnEnable()
    {
        trans_soul();
    }

    private void OnMouseDown()
    {
        switch (GlobalMember.Global.item_kind)
        {
            case 0:
                // -1 in the ownership array means not owned; any other value leads to the
                // already-owned warning.
                if (GlobalMember.Global.myWeapon_int[GlobalMember.Global.item_num] == -1)
                {
                    // Affordability check. With 100 Soul and a price of 80 the purchase goes ahead
                    // and leaves 20. With a price of 120, warning_soul runs and nothing changes.
                    if (GlobalMember.Global.dorothyData.Soul >= GlobalMember.Global.weapon[GlobalMember.Global.item_num].Soul)
                    {
                        // Sets the named field on myWeapon, which is the object SaveWeapon
                        // serializes; the array written below is what the shop reads.
                        switch (GlobalMember.Global.item_num)
                        {
                            case 1:
                                GlobalMember.Global.myWeapon.Rapier = 0;
                                break;
                            case 2:
                                GlobalMember.Global.myWeapon.Iron_Sword = 0;
                                break;
                            case 3:
                                GlobalMember.Global.myWeapon.Katana = 0;
                                break;
                            case 11:
                                GlobalMember.Global.myWeapon.Dark_Sword = 0;
                                break;
                            case 12:
                                GlobalMember.Global.myWeapon.Lion_Sword = 0;
                                break;
                            case 21:
                                GlobalMember.Global.myWeapon.Shark_Teeth = 0;
                                break;
                            case 22:
                                GlobalMember.Global.myWeapon.Giant_GreatSword = 0;
                                break;
                            case 23:
                                GlobalMember.Global.myWeapon.Wyvern_Claw = 0;
                                break;
                            case 24:
                                GlobalMember.Global.myWeapon.Wanderer_Sword = 0;
                                break;
                        }
                        // Updating the array here lets a second click on the same item see it as
                        // owned without reloading.
                        GlobalMember.Global.myWeapon_int[GlobalMember.Global.item_num] = 0;
                        _GM.GetComponent<item_data>().SaveWeapon();
                        // The price is read from the table again after the weapon save, and only
                        // then is GM.SaveData called.
                        GlobalMember.Global.dorothyData.Soul -= GlobalMember.Global.weapon[GlobalMember.Global.item_num].Soul;
                        _GM.GetComponent<GM>().SaveData();
                    }
                    else
                    {
                        warning_soul();
                    }
                }
                else
                {
                    warning_get();
                }
                break;
            case 1:
                if (GlobalMember.Global.myClothes_int[GlobalMember.Global.item_num] == -1)
                {
                    if (GlobalMember.Global.dorothyData.Soul >= GlobalMember.Global.clothes[GlobalMember.Global.item_num].Soul)
                    {
                        switch (GlobalMember.Global.item_num)
                        {
                            case 2:
                                GlobalMember.Global.myClothes.Hanbok = 0;
                                break;
                            case 3:
                                GlobalMember.Global.myClothes.Xipao = 0;
                                break;
                            case 4:
                                GlobalMember.Global.myClothes.One_piece = 0;
                                break;
                            case 11:
                                GlobalMember.Global.myClothes.Leather_armor = 0;
                                break;
                            case 12:
                                GlobalMember.Global.myClothes.Uniform = 0;
                                break;
                            case 13:
                                GlobalMember.Global.myClothes.Warrior_armor = 0;
                                break;
                            case 14:
                                GlobalMember.Global.myClothes.Wanderer_clothes = 0;
                                break;
                            case 21:
                                GlobalMember.Global.myClothes.Plate_armor = 0;
                                break;
                            case 22:
                                GlobalMember.Global.myClothes.Cristal_armor = 0;
                                break;
                            case 23:
                                GlobalMember.Global.myClothes.Blue_knight = 0;
                                break;
                        }
                        GlobalMember.Global.myClothes_int[GlobalMember.Global.item_num] = 0;
                        _GM.GetComponent<item_data>().SaveClothes();
                        // Same order as for weapons: clothes are saved first, then Soul is
                        // deducted, then GM.SaveData runs.
                        GlobalMember.Global.dorothyData.Soul -= GlobalMember.Global.clothes[GlobalMember.Global.item_num].Soul;
                        _GM.GetComponent<GM>().SaveData();
                    }
                    else
                    {
                        warning_soul();
                    }
                }
                else
                {
                    warning_get();
                }
                break;
            case 2:
                if (GlobalMember.Global.myAccessory_int[GlobalMember.Global.item_num] == -1)
                {
                    if (GlobalMember.Global.dorothyData.Soul >= GlobalMember.Global.accessory[GlobalMember.Global.item_num].Soul)
                    {
                        switch (GlobalMember.Global.item_num)
                        {
                            case 5:
                                GlobalMember.Global.myAccessory.Soulful_bottle = 0;
                                break;
                            case 7:
                                GlobalMember.Global.myAccessory.Trolls_Belt = 0;
                                break;
                            case 12:
                                break;
                        }
                        GlobalMember.Global.myAccessory_int[GlobalMember.Global.item_num] = 0;
                        _GM.GetComponent<item_data>().SaveAccessory();
                        GlobalMember.Global.dorothyData.Soul -= GlobalMember.Global.accessory[GlobalMember.Global.item_num].Soul;
                        _GM.GetComponent<GM>().SaveData();
                    }
                    else
                    {
                        warning_soul();
                    }
                }
                else
                {
                    warning_get();
                }
                break;
            // Category 3 has no purchase path; the click only closes the panel below.
            case 3:
                break;
        }
        // Runs after every branch, so the purchase panel closes whether the buy succeeded or a
        // warning was shown.
        transform.parent.gameObject.SetActive(false);
    }
    private void warning_soul()
    {
        // text_num 0 is used on the not-enough-Soul path. It is set before the panel is activated,
        // so the value is in place when the panel appears.
        _warning_text.GetComponent<warning_text>().text_num = 0;
        _warning_text.transform.parent.gameObject.SetActive(true);
    }
    private void warning_get()
    {
        // text_num 1 is used when the selected item is already owned.
        _warning_text.GetComponent<warning_text>().text_num = 1;
        _warning_text.transform.parent.gameObject.SetActive(true);
    }
}
