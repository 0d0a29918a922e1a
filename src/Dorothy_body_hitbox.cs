/*
 * Turns 2D trigger contacts on the player's body collider into damage, grabs, poison and instant
 * death on the PlayerController of its parent. OnTriggerEnter2D sorts each contact by the other
 * collider's name and checks invincibility and guard direction. It then passes the collider to
 * monster_box, shot_box or trap_box, which work out which side the hit came from, store that in
 * hurt_way and call hurt or grab. Poison ground is handled separately in OnTriggerStay2D with a
 * step counter.
 */
using UnityEngine;

public class Dorothy_body_hitbox : MonoBehaviour
{
    /// <summary>
    /// Physics steps left before the next poison-ground hit. It is reset to 30 only after a hit,
    /// not when the player leaves, so leaving after 10 steps and coming back gives a hit 20 steps
    /// later.
    /// </summary>
    int poison_count;
    int soul;

    /// <summary>
    /// Player x used for the latest side check; each hit handler refreshes it before comparing
    /// positions.
    /// </summary>
    public float dorothy_x;

    void Start()
    {
        poison_count = 30;
    }
    /// <summary>
    /// While guard_bool is set, a hit lands only from one side. With reserve_Hor 1 it lands only
    /// when the attacker's parent has a smaller local x than the player's parent; with -1, only
    /// when that x is larger. Any other reserve_Hor value blocks every guarded hit.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.name)
        {
           
            case "monster_attack_box":
  
                if (!transform.parent.gameObject.GetComponent<PlayerController>().invin_bool)
                {
                    // Attacks tagged disaster skip the guard check.
                    if (other.tag == "disaster")
                    {
                        monster_box(other);
                    }
                    else {
                        if (transform.parent.gameObject.GetComponent<PlayerController>().guard_bool == false)
                        {
                            monster_box(other);
                        }
                        else
                        {
                            if (transform.parent.gameObject.GetComponent<PlayerController>().reserve_Hor == 1)
                            {
                                if (transform.parent.localPosition.x > other.transform.parent.localPosition.x)
                                {
                                    monster_box(other);
                                }
                            }
                            else if (transform.parent.gameObject.GetComponent<PlayerController>().reserve_Hor == -1)
                            {
                                if (transform.parent.localPosition.x < other.transform.parent.localPosition.x)
                                {
                                    monster_box(other);
                                }
                            }
                        }
                    }
                    
                }
                break;
            case "shot_hit_box":
                if (!transform.parent.gameObject.GetComponent<PlayerController>().invin_bool)
                {
                    // Poison shots only start the poison state and deal no direct damage; a poison
                    // shot that arrives while poison_bool is set does nothing.
                    if (other.tag == "poison")
                    {
                        if (!transform.parent.gameObject.GetComponent<PlayerController>().poison_bool)
                        {
                            transform.parent.gameObject.GetComponent<PlayerController>().poison();
                        }
                    }
                    else
                    {
                        // Shots tagged poisonland do nothing on entry; their damage comes from
                        // OnTriggerStay2D.
                        if (other.tag != "poisonland")
                        {
                            if (transform.parent.gameObject.GetComponent<PlayerController>().guard_bool == false)
                            {
                                shot_box(other);
                            }
                            else
                            {
                                if (transform.parent.gameObject.GetComponent<PlayerController>().reserve_Hor == 1)
                                {
                                    if (transform.parent.localPosition.x > other.transform.parent.localPosition.x)
                                    {
                                        shot_box(other);
                                    }
                                }
                                else if (transform.parent.gameObject.GetComponent<PlayerController>().reserve_Hor == -1)
                                {
                                    if (transform.parent.localPosition.x < other.transform.parent.localPosition.x)
                                    {
                                        shot_box(other);
                                    }
                                }
                            }
                        }
                    }
                }
                break;
            // Traps and arrows ignore guarding; only invincibility stops them.
            case "trap_hit_box":
                if (!transform.parent.gameObject.GetComponent<PlayerController>().invin_bool)
                {
                    trap_box(other);
                }
                break;
            // Spikes kill even while invin_bool is set, since this case makes no invincibility
            // check.
            case "spike":
                transform.parent.gameObject.GetComponent<PlayerController>().oneshot_death();
                break;
            case "arrow":
                if (!transform.parent.gameObject.GetComponent<PlayerController>().invin_bool)
                {
                    trap_box(other);
                }
                break;
        }
    }
    // Poison ground hurts once every 30 physics frames while she stays in it.
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "poisonland" && --poison_count <= 0)
        {
            poisonland_hurt();
        }
    }
    void poisonland_hurt()
    {
        poison_count = 30;
        transform.parent.gameObject.GetComponent<PlayerController>().poisonland();
    }

    /// <summary>
    /// Decides the knock-back side, then grabs or damages the player. When moving_block_bool is
    /// set, the grandparent's local x is added to the player's x. For example, with the player at 3
    /// and the attacker's parent at 5, Right_left is -1; an equal x gives 1.
    /// </summary>
    void monster_box(Collider2D other)
    {
        int Right_left;
        if (transform.parent.gameObject.GetComponent<PlayerController>().moving_block_bool)
            dorothy_x = transform.parent.localPosition.x + transform.parent.parent.localPosition.x;
        else
        {
            dorothy_x = transform.parent.localPosition.x;

        }
        if (other.transform.parent.localPosition.x > dorothy_x)
            Right_left = -1;
        else
            Right_left = 1;
        transform.parent.gameObject.GetComponent<PlayerController>().hurt_way = Right_left;

   



        // Grabs place the player beside the attacker. kalidah puts her 2 units from the attacker
        // on her side at y -1.5, and other attackers 1 unit away at y 0.3. With the attacker at 5
        // and Right_left -1, kalidah grabs at x 3.
        if (other.transform.tag == "grab")
        {
            if (other.transform.parent.name == "kalidah")
            {
                transform.parent.gameObject.GetComponent<PlayerController>().grab(other.transform.parent.localPosition.x + (2 * Right_left), -1.5f);
            }
            else
            {
                transform.parent.gameObject.GetComponent<PlayerController>().grab(other.transform.parent.localPosition.x + (Right_left), 0.3f);
            }
        }
        else
        {
            // Boss attacks take their damage from the boss's Boss_AI.ATK; all other attacks use
            // the monster_attackbox on the hitbox itself.
            if (other.transform.parent.tag == "boss")
                transform.parent.gameObject.GetComponent<PlayerController>().hurt((other.transform.parent.gameObject.GetComponent<Boss_AI>().ATK),false);
            else
                transform.parent.gameObject.GetComponent<PlayerController>().hurt(other.gameObject.GetComponent<monster_attackbox>().Damage, false);
        }
    }
    /// <summary>
    /// Uses the shot's x plus its grandparent's local x for the side check and takes Damage from
    /// the Enemy_shot on the shot's parent. It then hides that parent unless the collider is tagged
    /// nondeletable_shot, so ordinary shots vanish after one hit.
    /// </summary>
    void shot_box(Collider2D other)
    {
        if (transform.parent.gameObject.GetComponent<PlayerController>().moving_block_bool)
            dorothy_x = transform.parent.localPosition.x + transform.parent.parent.localPosition.x;
        else
        {
            dorothy_x = transform.parent.localPosition.x;

        }

           if (other.transform.parent.localPosition.x+ other.transform.parent.parent.localPosition.x > dorothy_x)
            transform.parent.gameObject.GetComponent<PlayerController>().hurt_way = -1;
        else
            transform.parent.gameObject.GetComponent<PlayerController>().hurt_way = 1;

        transform.parent.gameObject.GetComponent<PlayerController>().hurt(other.transform.parent.gameObject.GetComponent<Enemy_shot>().Damage,false);
        if (other.tag != "nondeletable_shot")
            other.transform.parent.gameObject.SetActive(false);
    }
    /// <summary>
    /// Trap damage comes from the trap_hit_box on the collider itself. hurt gets true here, the
    /// only call in this class that passes true.
    /// </summary>
    void trap_box(Collider2D other)
    {
        if (transform.parent.gameObject.GetComponent<PlayerController>().moving_block_bool)
            dorothy_x = transform.parent.localPosition.x + transform.parent.parent.localPosition.x;
        else
        {
            dorothy_x = transform.parent.localPosition.x;

        }
        if (other.transform.parent.localPosition.x > dorothy_x)
            transform.parent.gameObject.GetComponent<PlayerController>().hurt_way = -1;
        else
            transform.parent.gameObject.GetComponent<PlayerController>().hurt_way = 1;

        transform.parent.gameObject.GetComponent<PlayerController>().hurt(other.transform.gameObject.GetComponent<trap_hit_box>().Damage,true);
    }
}
