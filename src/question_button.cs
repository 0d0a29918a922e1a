/*
 * Pressing this object shows the assigned balloon; nothing here hides it.
 */
using UnityEngine;

public class question_button : MonoBehaviour {
	public GameObject _balloon;

	void OnMouseDown() {
		_balloon.SetActive (true);
	}
}
