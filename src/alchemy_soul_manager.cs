/*
 * Moves each child soul back to the start point and re-enables it. This is skipped when first_bool
 * is set, and the flag is then cleared.
 */
using UnityEngine;

public class alchemy_soul_manager : MonoBehaviour {

	bool first_bool;

	public void init () {
		if (first_bool) {
			first_bool = false;
		} else {
			for (int i=0; i<transform.childCount; i++) {
				transform.GetChild (i).gameObject.SetActive (false);
				transform.GetChild (i).localPosition = new Vector3 (3.7f, 2f, 0f);
				transform.GetChild (i).gameObject.SetActive (true);
			}
		}
	}
}
