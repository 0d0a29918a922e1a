/*
 * Handles what the player touches that is not damage: waking idle enemies and collecting souls,
 * stones and equipment into GlobalMember.Global. After each change it calls the matching save
 * method on the object named Gm, found once in Awake, so a pickup is saved as soon as it happens.
 */
using GlobalMember;
using UnityEngine;

public class Dorothy_get : MonoBehaviour
{
    public GameObject _GM;
    int soul;

    void Awake()
    {
        
        _GM = GameObject.Find("Gm");
        
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.name)
        {

            // Only an idle enemy reacts; its sight collider is then switched off so the same sight
            // area cannot call ad() again.
            case ("general_see_col"):
                if (other.transform.parent.GetComponent<Enemy_AI>().Enemy_state == "idle")
                {
                    other.transform.parent.GetComponent<Enemy_AI>().ad();
                    other.gameObject.SetActive(false);
                }
                break;

            // A soul whose get_bool is false on entry is skipped here; OnTriggerStay2D collects it
            // later once the flag turns true.
            case ("soul"):
                if (other.gameObject.GetComponent<soul_effect>().get_bool)
                {
                    soul = other.gameObject.GetComponent<soul_effect>().soul_num;
                    Global.dorothyData.Soul += soul;
                    _GM.GetComponent<GM>().SaveData();
                    other.gameObject.SetActive(false);
                }
                break;

            case ("reinforce_stone"):
                // The stone is counted and saved only when the pickup object takes it, once.
                if (other.gameObject.GetComponent<item_get>().get())
                {
                    Global.myItem.reinforce_stone ++;
                    _GM.GetComponent<item_data>().SaveItem();
                }
                break;

            case ("revival_stone"):
                if (other.gameObject.GetComponent<item_get>().get())
                {
                    Global.myItem.revival_stone++;
                    _GM.GetComponent<item_data>().SaveItem();
                }
                break;
            // item_kind selects weapon (0), clothes (1) or accessory (2). item_num both picks a
            // named field and indexes the matching _int array; a number not listed changes only
            // the array, so weapon 5 sets myWeapon_int[5] alone.
            case ("equipment"):
                int num;
                num=other.gameObject.GetComponent<item_get>().item_num;
                switch (other.gameObject.GetComponent<item_get>().item_kind)
                {
                    //weapon
                    case 0:
                        switch (num)
                        {
                            case 2:
                                Global.myWeapon.Iron_Sword = 0;
                                break;
                            case 3:
                                Global.myWeapon.Katana = 0;
                                break;
                            case 12:
                                Global.myWeapon.Lion_Sword = 0;
                                break;
                            case 22:
                                Global.myWeapon.Giant_GreatSword = 0;
                                break;
                            case 23:
                                Global.myWeapon.Wyvern_Claw = 0;
                                break;

                        }
                        // SaveWeapon runs before myWeapon_int[num] is written, so when it is
                        // called only the named field has changed; clothes and accessories follow
                        // the same order.
                        _GM.GetComponent<item_data>().SaveWeapon();
                        Global.myWeapon_int[num] = 0;
                        break;


                    //clothes
                    case 1:
                        switch (num)
                        {
                            case 3:
                                Global.myClothes.Xipao=0;
                                break;
                            case 4:
                                Global.myClothes.One_piece=0;
                                break;
                            case 11:
                                Global.myClothes.Leather_armor=0;
                                break;
                            case 13:
                                Global.myClothes.Warrior_armor=0;
                                break;
                            case 22:
                                Global.myClothes.Cristal_armor=0;
                                break;
                            case 23:
                                Global.myClothes.Blue_knight=0;
                                break;

                        }
                        _GM.GetComponent<item_data>().SaveClothes();
                        Global.myClothes_int[num] = 0;
                        break;
                    //accessory
                    case 2:
                        switch (num)
                        {
                            case 2:
                                Global.myAccessory.Vampire_teeth=0;
                                break;
                            case 3:
                                Global.myAccessory.Bloodstained_Gauntlets=0;
                                break;
                            case 4:
                                Global.myAccessory.Orcs_serum=0;
                                break;
                            case 6:
                                Global.myAccessory.Harpys_Feather=0;
                                break;
                            case 8:
                                Global.myAccessory.Stone_of_vitality=0;
                                break;
                            case 9:
                                Global.myAccessory.Scarecrow_Brain=0;
                                break;
                            case 10:
                                Global.myAccessory.Steel_Heart=0;
                                break;
                            case 11:
                                Global.myAccessory.Lion_Brave=0;
                                break;
                         
                        }
                        _GM.GetComponent<item_data>().SaveAccessory();
                        Global.myAccessory_int[num] = 0;
                        break;

                }


                // Equipment is recorded whatever get() returns; the stones change their counts
                // only when get() returns true.
                other.gameObject.GetComponent<item_get>().get();
                break;


        }
    }
    /// <summary>
    /// Checks the layer, not the name, so every object on layer 19 must carry a soul_effect. This
    /// collects souls that were already touching the player before they became collectable.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)

    {
        if (other.gameObject.layer == 19)
        {
            if (other.gameObject.GetComponent<soul_effect>().get_bool)
            {
                soul = other.gameObject.GetComponent<soul_effect>().soul_num;
                Global.dorothyData.Soul += soul;
                _GM.GetComponent<GM>().SaveData();
                other.gameObject.SetActive(false);
            }
        }

    }
}
