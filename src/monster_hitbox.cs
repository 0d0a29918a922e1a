/*
 * Applies player hits to a monster: a trigger from layer 25 subtracts the attacker's ATK from the
 * parent's HP and calls hit. While Enemy_state is "guard", only hits from one side count. With
 * HorizontalMotion -1 the attacker's parent must have the larger x, and with +1 the smaller x; any
 * other value blocks the hit. For example, a monster at x 2 with motion -1 takes damage from an
 * attacker at x 3.
 */
using UnityEngine;

public class monster_hitbox : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.layer == 25)
        {
            if (transform.parent.gameObject.GetComponent<Enemy_AI>().Enemy_state == "guard")
            {
                if (transform.parent.gameObject.GetComponent<Enemy_AI>().HorizontalMotion == -1.0f)
                {
                    if (transform.parent.localPosition.x < other.transform.parent.localPosition.x)
                    {
                        hit_monster(other);
                    }
                }

                else if (transform.parent.gameObject.GetComponent<Enemy_AI>().HorizontalMotion == 1.0f)
                {
                    if (transform.parent.localPosition.x > other.transform.parent.localPosition.x)
                    {
                        hit_monster(other);
                    }
                }
            }
            else
            {
                hit_monster(other);
            }
        }
    }

    #region hit_monster
    /// <summary>
    /// Subtracts ATK once per trigger entry, read from the PlayerController on the attacker's
    /// parent, then notifies the enemy through hit.
    /// </summary>
    void hit_monster(Collider2D other)
    {

        transform.parent.gameObject.GetComponent<Enemy_AI>().HP -= other.transform.parent.gameObject.GetComponent<PlayerController>().ATK;

        if (other.transform.parent.gameObject.GetComponent<PlayerController>().attack_number <= 2)
        {
            transform.parent.gameObject.GetComponent<Enemy_AI>().hit();
        }
        else
        {
            transform.parent.gameObject.GetComponent<Enemy_AI>().hit();
        }
    }
    #endregion
}
