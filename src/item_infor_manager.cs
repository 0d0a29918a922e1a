/*
 * Refreshes the first seven item_infor children one frame after the panel is enabled, and blanks
 * the same seven when it is disabled; later children are left alone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class item_infor_manager : MonoBehaviour {

    void OnEnable()
    {
        StartCoroutine("infor_get");
    }

    public IEnumerator infor_get()
    {
        yield return null;
        for(int i = 0; i < 7; i++)
            transform.GetChild(i).gameObject.GetComponent<item_infor>().Trans_infor();
    }

    void OnDisable()
    {
        for (int i = 0; i < 7; i++)
        {
            transform.GetChild(i).gameObject.GetComponent<item_infor>().dis_go();
        }
    }
}
