/*
 * On click, passes the text from the sibling coupon_input at index 2 to the parent's coupon_data
 * check.
 */
using UnityEngine;

public class coupon_check : MonoBehaviour {
	void OnMouseUpAsButton() {
		string coupon = transform.parent.GetChild (2).gameObject.GetComponent<coupon_input> ()._text;
		transform.parent.gameObject.GetComponent<coupon_data> ().coupon_check (coupon);
	}
}
