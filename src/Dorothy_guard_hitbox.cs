/*
 * Handles triggers on the player's guard hitbox, a child of the object holding PlayerController.
 * When a monster attack box, shot or arrow enters, it works out which side the hit came from and
 * sets hurt_way on the controller. It then calls the guard reaction that matches the source. While
 * the controller's invin_bool is set, none of these branches acts. A melee guard also restarts the
 * avoid coroutine, which hides the parent's third child for half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dorothy_guard_hitbox : MonoBehaviour
{
    float dorothy_x;
    void Start()
    {
        
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (transform.parent.gameObject.GetComponent<PlayerController>().moving_block_bool)
        {
            // With moving_block_bool set, the grandparent's local x is added to the parent's, so
            // the player's x is measured one level higher.
            dorothy_x = transform.parent.localPosition.x + transform.parent.parent.localPosition.x;
        }
        else
        {
            dorothy_x = transform.parent.localPosition.x;
        }

        if (other.name == "monster_attack_box")
        {
            if (!transform.parent.gameObject.GetComponent<PlayerController>().invin_bool)
            {
                // Attack boxes tagged disaster are ignored here.
                if (other.transform.tag != "disaster")
                {
                    int way;
                    // An attacker to the right gives way -1, otherwise +1. For example, an
                    // attacker at x 4 and the player at 2 give -1.
                    if (other.transform.parent.localPosition.x > dorothy_x)
                    {
                        way = -1;
                    }
                    else
                    {
                        way = 1;
                    }
                    transform.parent.gameObject.GetComponent<PlayerController>().hurt_way = way;
                    

                    if (other.transform.tag == "heavy")
                    {
						transform.parent.gameObject.GetComponent<PlayerController>().heavy_guard_hit(50);
                    }
					else if(other.transform.tag == "grab")
					{
						// grab gets a position offset from the grabber by way, doubled for
						// kalidah, plus a second argument of -1.5 or 0.3.
						if (other.transform.parent.name == "kalidah")
						{
							transform.parent.gameObject.GetComponent<PlayerController>().grab(other.transform.parent.localPosition.x + 2*way, -1.5f);
						}
						else
						{
							transform.parent.gameObject.GetComponent<PlayerController>().grab(other.transform.parent.localPosition.x + way, 0.3f);
						}
					}
                    else if(other.transform.parent.tag == "boss")
					{
						transform.parent.gameObject.GetComponent<PlayerController>().guard_hit(3f);
					}
					else
                    {
                        transform.parent.gameObject.GetComponent<PlayerController>().guard_hit(1.5f);
                    }
                    
                    // Stopping first restarts the half-second timer on repeated guards, so an
                    // older run cannot re-enable the child early.
                    StopCoroutine("avoid");
                    StartCoroutine("avoid");
                }
                
            }
        }
        else if (other.name == "shot_hit_box")
        {
            if (other.transform.tag != "poison" && other.transform.tag != "poisonland")
            {
                if (!transform.parent.gameObject.GetComponent<PlayerController>().invin_bool)
                {
                    // The shot's x is its parent's local x plus its grandparent's, the same
                    // two-level sum used for the player.
                    if (other.transform.parent.localPosition.x + other.transform.parent.parent.localPosition.x > dorothy_x)
                    {
                        transform.parent.gameObject.GetComponent<PlayerController>().hurt_way = -1;
                    }
                    else
                    {
                        transform.parent.gameObject.GetComponent<PlayerController>().hurt_way = 1;
                    }

                    transform.parent.gameObject.GetComponent<PlayerController>().guard_hit(2f);
                    // Unless the shot is tagged nondeletable_shot, its parent object is
                    // deactivated once guarded.
                    if (other.tag != "nondeletable_shot")
                    {
                        other.transform.parent.gameObject.SetActive(false);
                    }
                }
            }
        }
        else if(other.name == "arrow")
        {
            if (!transform.parent.gameObject.GetComponent<PlayerController>().invin_bool)
            {
                // The arrow's x is its own local x plus its parent's.
                if (other.transform.parent.localPosition.x + other.transform.localPosition.x > dorothy_x)
                {
                    transform.parent.gameObject.GetComponent<PlayerController>().hurt_way = -1;
                }
                else
                {
                    transform.parent.gameObject.GetComponent<PlayerController>().hurt_way = 1;
                }

                transform.parent.gameObject.GetComponent<PlayerController>().guard_hit(2f);
                if (other.tag != "nondeletable_shot")
                {
                    // Arrows are passed to arrow_trap.guard rather than deactivated here.
                    other.transform.gameObject.GetComponent<arrow_trap>().guard();
                }
            }
        }
    }
    public IEnumerator avoid()
    {
        // GetChild(2) depends on child order, so reordering the parent's children changes which
        // object is hidden.
        transform.parent.GetChild(2).gameObject.SetActive(false);
        yield return YieldInstructionCache.WaitForSeconds(0.5f);
        transform.parent.GetChild(2).gameObject.SetActive(true);
    }
}
