/*
 * Deactivates the parent shot when this trigger touches an object on layer 20 or layer 0.
 */
using UnityEngine;

public class shot_hit_box : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.layer == 20 || other.gameObject.layer == 0)
        {
            transform.parent.gameObject.SetActive(false);
        }
    }

}
