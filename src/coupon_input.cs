/*
 * Draws an immediate-mode text field at a fixed screen rectangle on each GUI pass. The field holds
 * up to 12 characters in _text for coupon_check to read.
 */
using UnityEngine;
using UnityEngine.UI;

public class coupon_input : MonoBehaviour {

	public Font _font;
	public string _text;
	private GUIStyle myStyle;
	private Vector2 mousexy;

	void OnGUI () {
		if(GUI.changed){
			_text = string.Empty;
		}
		myStyle = new GUIStyle(GUI.skin.textField);
		myStyle.fontSize = 40;
		myStyle.alignment = TextAnchor.MiddleCenter;
		myStyle.font = _font;

		GUI.backgroundColor = Color.white;
		GUI.skin = null;
		_text = GUI.TextField (new Rect (440, 310, 400, 65), _text, 12, myStyle);
	}
}
