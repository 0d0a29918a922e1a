/*
 * Ends a firerain shot on contact with a floor-tagged collider, the only exit of its downward
 * coroutine shown here.
 */
using UnityEngine;

public class shot_hit_floor : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (transform.parent.parent.name == "14_witch_north_firerain" && other.tag == "floor")
        {
            transform.parent.gameObject.SetActive(false);
        }
    }

}
