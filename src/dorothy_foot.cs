/*
 * Tracks whether the player's feet touch ground by setting floor_bool on the parent's
 * PlayerController: true while a layer 20 collider overlaps, false when one leaves.
 */
using UnityEngine;

public class dorothy_foot : MonoBehaviour
{
    private GameObject _Dorothy;

    void Awake()
    {
        _Dorothy = transform.parent.gameObject;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.gameObject.layer == 20)
        {
            _Dorothy.GetComponent<PlayerController>().floor_bool = true;
        }
    }
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.transform.gameObject.layer == 20)
        {
            // Sets the flag again if leaving one of two overlapping floors cleared it.
            if (_Dorothy.GetComponent<PlayerController>().floor_bool == false)
                _Dorothy.GetComponent<PlayerController>().floor_bool = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.transform.gameObject.layer == 20)
        {
            _Dorothy.GetComponent<PlayerController>().floor_bool = false;
        }
    }
}
