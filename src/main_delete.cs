/*
 * A mouse press on this object activates the assigned _delete_box.
 */
using UnityEngine;

public class main_delete : MonoBehaviour
{
    public GameObject _delete_box;

    private void OnMouseDown()
    {
        _delete_box.SetActive(true);
    }

}
