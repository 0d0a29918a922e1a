/*
 * Gives press feedback to a button. Start records the scale, which shrinks to 80% on down and
 * returns on up. The Down_Up coroutine does both in turn, 0.05 seconds apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class buttonmove : MonoBehaviour {

	private float scalex;
	private float scaley;

	// Use this for initialization
	void Start () {
		scalex = transform.localScale.x;
		scaley = transform.localScale.y;
	}
	
	public void Button_Down() {
		// The z scale is set to 1 here rather than to the stored value.
		transform.localScale = new Vector3 (scalex * 0.8f, scaley * 0.8f, 1f);
	}
	public void Button_Up() {
		transform.localScale = new Vector3 (scalex, scaley, 1f);
	}
	public IEnumerator Down_Up() {
		transform.localScale = new Vector3 (scalex * 0.8f, scaley * 0.8f, 1f);

		yield return YieldInstructionCache.WaitForSeconds (0.05f);
		transform.localScale = new Vector3 (scalex, scaley, 1f);
	}
	public void Button_Down_Up() {
	}
}
