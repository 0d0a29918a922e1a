/*
 * Resets an alchemy panel each time it is enabled. A coroutine waits one frame, refreshes both
 * item slots under _item_manager, then resets the play button, probability displays, counters and
 * black-button state. The tutorial is shown only the first time. Start deactivates the object,
 * which also stops the coroutine started by the first OnEnable.
 */
using UnityEngine;
using System.Collections;

public class alchemy_manager : MonoBehaviour
{
    public Transform _item_manager;
    public GameObject _probability;
    public GameObject _plus_probability;
    public GameObject _mix_num;
    public GameObject _soul_num;
    public GameObject _black;
    public GameObject _play_button;
    public GameObject _black_button;
    public GameObject _alchemy_tutorial;

    private void OnEnable() {
        // Starting the coroutine by name lets StopCoroutine("tum") stop it.
        StartCoroutine("tum");
    }

    private void Start() {
        gameObject.SetActive(false);
    }

    public IEnumerator tum() {
        // Runs the refresh on the next frame, after OnEnable has returned.
        yield return null;

        // Each slot must hold its image component at child index 0 and its plus component at index
        // 1.
        _item_manager.GetChild(0).GetChild(0).gameObject.GetComponent<alchemy_item_image>().trans();
        _item_manager.GetChild(1).GetChild(0).gameObject.GetComponent<alchemy_item_image>().trans();
        init();
    }

    public void init() {
        _black.SetActive(false);

        _play_button.GetComponent<alchemy_play>().init();
        _probability.GetComponent<alchemy_probability>().init();
        _plus_probability.GetComponent<alchemy_plus_probability>().init();
        _mix_num.GetComponent<reinforce_smelting_num>().init();
        _soul_num.GetComponent<alchemy_soul_num>().trans();
        _black_button.GetComponent<alchemy_black_button>().once_init();

        _item_manager.GetChild(0).GetChild(1).gameObject.GetComponent<reinforce_plus>().trans();
        _item_manager.GetChild(1).GetChild(1).gameObject.GetComponent<reinforce_plus>().trans();

        // Only the key's presence is checked, so the stored value 1 is never read here.
        if (!PlayerPrefs.HasKey("alchemy_tutorial")) {
            _alchemy_tutorial.SetActive(true);
            PlayerPrefs.SetInt("alchemy_tutorial", 1);
        }
    }

}
