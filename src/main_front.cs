using UnityEngine;

/// <summary>
/// Title front screen: back() leaves the save-slot view and shows the front view again.
/// </summary>
public class main_front : MonoBehaviour
{
    public GameObject _data;
    public GameObject _front_view;
    public GameObject _black;

    public void back()
    {
        _data.SetActive(false);
        _front_view.SetActive(true);
        _black.GetComponent<main_black>().black_out();
    }
}
