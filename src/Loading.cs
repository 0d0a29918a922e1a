/*
 * Clears garbage, resets the time scale to 1, then one frame later starts an async load of the
 * scene named by the global next_scene_name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {
	void Start () {
        System.GC.Collect();
        Time.timeScale = 1f;
        StartCoroutine("StartLoad");
    }

    public IEnumerator StartLoad()
    {
        yield return null;
        SceneManager.LoadSceneAsync(GlobalMember.Global.next_scene_name.ToString());
    }
}
