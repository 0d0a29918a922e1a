/*
 * When the weapon hitbox touches a monster hit box whose parent is on layer 11, it calls
 * bloodsucking if accessory 2 is in any of the three slots.
 */
using UnityEngine;

public class Dorothy_weapon_hitbox : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "monster_hit_box" && other.transform.parent.gameObject.layer == 11)
        {
            if (GlobalMember.Global.myEquip.Accessory_0 == 2 || GlobalMember.Global.myEquip.Accessory_1 == 2 || GlobalMember.Global.myEquip.Accessory_2 == 2)
            {
                transform.parent.gameObject.GetComponent<PlayerController>().bloodsucking();
                
            }


        }
        
    }
}
