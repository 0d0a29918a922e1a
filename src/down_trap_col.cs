/*
 * A trigger that calls the parent down_trap's wave when an object named "Dorothy" enters.
 */
using UnityEngine;

public class down_trap_col : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other) {
        if(other.name == "Dorothy") {
            transform.parent.gameObject.GetComponent<down_trap>().wave();
        }
    }
}
