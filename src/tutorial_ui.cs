/*
 * Hides its object 2.5 seconds after each enable. Disabling it sooner stops the pending coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class tutorial_ui : MonoBehaviour
{
    void OnEnable()
    {
        StartCoroutine("del_time");
    }

    public IEnumerator del_time()
    {
        yield return new WaitForSeconds(2.5f);
        gameObject.SetActive(false);
    }
}
