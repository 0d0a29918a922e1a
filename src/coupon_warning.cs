/*
 * Each time it is enabled, shows the warning_t message chosen by text_num, so text_num must be set
 * before activating.
 */
using UnityEngine;

public class coupon_warning : MonoBehaviour {
	private TextMesh textmesh;
	public int text_num;
	// Use this for initialization
	void Awake () {
		textmesh = gameObject.GetComponent<TextMesh> ();
	}

	void OnEnable () {
		textmesh.text = GlobalMember.Global.warning_t [text_num];
	}
}
