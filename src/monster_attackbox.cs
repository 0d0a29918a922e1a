/*
 * Gives a monster's attack box its Damage from the parent's name and reacts to trigger contacts
 * with the player's hitboxes. In the tutorial scene rat, corn and rabbit deal 0. In other scenes
 * Damage_select uses a larger table. A box tagged "grab" starts the Boss_AI grab on touching the
 * player's guard or body hitbox. Any other box makes an Enemy_AI parent miss when it meets the
 * guard hitbox, unless the parent is tagged heavy or boss.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class monster_attackbox : MonoBehaviour
{
    /// <summary>
    /// Parent names found in neither table keep the inspector value.
    /// </summary>
    public int Damage;

    /// <summary>
    /// In the tutorial only the three listed names are changed; every other monster keeps its
    /// inspector Damage there.
    /// </summary>
    void Start()
    {
        if (SceneManager.GetActiveScene().name == "S_tutorial")
        {
            switch (transform.parent.name)
            {
                case "rat":
                    Damage = 0;
                    break;
                case "corn":
                    Damage = 0;
                    break;
                case "rabbit":
                    Damage = 0;
                    break;
            }
        }

        else
        {
            Damage_select();
        }
    }

    /// <summary>
    /// Keyed on the exact parent name, so "orc" yields 45. A renamed parent falls through and keeps
    /// its old Damage.
    /// </summary>
    void Damage_select()
    {
        switch (transform.parent.name)
        {
            case "rat":
                Damage = 15;
                break;
            case "corn":
                Damage = 15;
                break;
            case "rabbit":
                Damage = 20;
                break;
            case "dragonfly":
                Damage = 17;
                break;
            case "dog":
                Damage = 25;
                break;
            case "bird":
                Damage = 23;
                break;
            case "goblin":
                Damage = 27;
                break;
            case "goblin_stone":
                Damage = 29;
                break;
            case "orc":
                Damage = 45;
                break;
            case "spider":
                Damage = 30;
                break;
            case "lizard_sword":
                Damage = 35;
                break;
            case "lizard_spear":
                Damage = 40;
                break;
            case "snake":
                Damage = 33;
                break;
            case "undine":
                Damage = 37;
                break;
            case "plant":
                Damage = 36;
                break;
            case "flyingbow":
                Damage = 45;
                break;
            case "greenman":
                Damage = 50;
                break;
            case "slime":
                Damage = 47;
                break;
            case "sword":
                Damage = 50;
                break;
            case "hawk":
                Damage = 22;
                break;
            case "wolf":
                Damage = 25;
                break;
            case "bee":
                Damage = 30;
                break;
            case "beegroup":
                Damage = 25;
                break;
            case "crow":
                Damage = 30;
                break;
            case "worrior_axe":
                Damage = 40;
                break;
            case "worrior_archer":
                Damage = 40;
                break;
            case "worrior_shield":
                Damage = 30;
                break;
            case "wizard":
                Damage = 45;
                break;
            case "monkey_side":
                Damage = 50;
                break;
            case "monkey_magic":
                Damage = 60;
                break;
            case "mimic":
                Damage = 30;
                break;

        }
    }

    #region Collider_Enter
    /// <summary>
    /// A grab box needs a Boss_AI on its parent, and other boxes need an Enemy_AI. A guard contact
    /// from a heavy- or boss-tagged parent is not turned into a miss here.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(transform.tag == "grab")
        {
            if (other.name == "Guard_hitbox" || other.name == "Body_hitbox")
            {
                transform.parent.gameObject.GetComponent<Boss_AI>().grab_ing();
            }
        }

        else
        {
            if (other.name == "Guard_hitbox" && transform.parent.tag != "heavy" && transform.parent.tag != "boss")
            {
                transform.parent.gameObject.GetComponent<Enemy_AI>().miss();
            }
        }

    }
    #endregion
}
