/*
 * When a trigger collider on layer 25 enters, the parent's Boss_AI loses Hp equal to the entering
 * object's parent PlayerController ATK, and then its hit is called.
 */
using UnityEngine;

public class Boss_hitbox : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 25) {
            transform.parent.gameObject.GetComponent<Boss_AI>().Hp -= other.transform.parent.gameObject.GetComponent<PlayerController>().ATK;
            transform.parent.gameObject.GetComponent<Boss_AI>().hit();
        }
    }
}
