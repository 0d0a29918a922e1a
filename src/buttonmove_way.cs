/*
 * Shrinks the object to 80% of its Start scale on down and restores it on up; the z scale is set
 * to 1 in both cases.
 */
using UnityEngine;

public class buttonmove_way : MonoBehaviour {
	
	private float scalex;
	private float scaley;
	
	// Use this for initialization
	void Start () {
		scalex = transform.localScale.x;
		scaley = transform.localScale.y;
	}
	
	public void down() {
		transform.localScale = new Vector3 (scalex * 0.8f, scaley * 0.8f, 1f);
	}
	public void up() {
		transform.localScale = new Vector3 (scalex, scaley, 1f);
	}

	void OnMouseOver() {

	}

	void OnMouseExit() {

	}
}
