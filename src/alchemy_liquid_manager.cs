/*
 * Cycles through its child liquid objects as a ring, placing each at a given x near the bottom and
 * enabling it. liquid_select places one liquid per kettle hit. liquid_show plays a burst of 15
 * liquids at random x with shrinking delays and then calls alchemy_decide_manager.decide for the
 * outcome.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class alchemy_liquid_manager : MonoBehaviour {

	public GameObject _decide_manager;
	private int liquid_num;
	void Awake () {
	}

	public void init () {
		liquid_num = 0;
	}

	public void liquid_select(float x) {

		if(transform.GetChild (liquid_num).gameObject.activeSelf){
			transform.GetChild (liquid_num).gameObject.SetActive(false);
		}

		transform.GetChild (liquid_num).localPosition = new Vector3 (x, -1.72f, 0f);
		transform.GetChild (liquid_num).gameObject.SetActive(true);

		liquid_num++;
		// The index wraps at childCount-1, so the last child is never picked.
		if(liquid_num == transform.childCount-1) {
			liquid_num = 0;
		}
	}

	public void liquid_show() {
		liquid_num = 0;
		StartCoroutine("liquid_show_move");
	}
	
	IEnumerator liquid_show_move() {
		float wait_time = 0.25f;
		for(int i = 0; i < 15; i++){
			if(transform.GetChild (liquid_num).gameObject.activeSelf){
				transform.GetChild (liquid_num).gameObject.SetActive(false);
			}

			float x = Random.Range (-200, 201) * 0.01f;
			transform.GetChild (liquid_num).localPosition = new Vector3 (x, -1.72f, 0f);
			transform.GetChild (liquid_num).gameObject.SetActive(true);

			liquid_num++;
			if(liquid_num == transform.childCount-1) {
				liquid_num = 0;
			}
			// The delays run 0.21, 0.17, 0.13 and 0.09 seconds, then stay at 0.05 seconds for the
			// remaining drops.
			wait_time -= 0.04f;
			if(wait_time <= 0.05f) {
				wait_time = 0.05f;
			}

			yield return YieldInstructionCache.WaitForSeconds(wait_time);
		}

		_decide_manager.GetComponent<alchemy_decide_manager>().decide();

	}
}
