/*
 * On click, tells _front's main_front to go back, then hides this button.
 */
using UnityEngine;
using UnityEngine.UI;

public class main_back_button : MonoBehaviour {

    public GameObject _front;
    void OnMouseDown()
    {
        _front.GetComponent<main_front>().back();
        gameObject.SetActive(false);
    }
}
