/*
 * Passes each contact from a collider named Weapon_hitbox to the parent enemy's guard_hit.
 */
using UnityEngine;

public class monster_shield_box : MonoBehaviour
{
    private void Start()
    {
    }

    #region Collider_Enter
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Weapon_hitbox")
        {
            transform.parent.gameObject.GetComponent<Enemy_AI>().guard_hit();
        }
    }
    #endregion
}
