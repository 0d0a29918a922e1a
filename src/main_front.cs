using UnityEngine;

/// <summary>
/// Title front screen: a tap opens the save-slot view; back() leaves it for the front view again.
/// </summary>
public class main_front : MonoBehaviour
{
    public GameObject _data;
    public GameObject _front_view;
    public GameObject _black;
    public GameObject _back_button;

    void OnMouseDown()
    {
        _front_view.SetActive(false);
        _data.SetActive(true);
        _back_button.SetActive(true);
        _black.GetComponent<main_black>().black_in();
    }

    public void back()
    {
        _data.SetActive(false);
        _front_view.SetActive(true);
        _black.GetComponent<main_black>().black_out();
    }
}
