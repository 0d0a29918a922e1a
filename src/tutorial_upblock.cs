/*
 * Hides its object four seconds after Awake; enabling it again later does not restart the timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class tutorial_upblock : MonoBehaviour
{
    void Awake()
    {
        StartCoroutine("go");
    }

    public IEnumerator go()
    {
        yield return YieldInstructionCache.WaitForSeconds(4);
        gameObject.SetActive(false);
    }
}
