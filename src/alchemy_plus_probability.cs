/*
 * Computes and shows the bonus percent that one soul adds. init picks a base value from the stored
 * level of the selected entry. trans_text runs once per soul that hits the kettle; it grows the
 * bonus with the soul count, or overrides it based on where the bar sits relative to the perfect
 * marker.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class alchemy_plus_probability : MonoBehaviour {

	private TextMesh textmesh;

	private StringBuilder text = new StringBuilder(6);
	private int max_soul_num = 50;
	private int get_soul_num;
	private int reinforce_num;
	private float one_probability;
	
	public Transform _bar_perfect;

	public float plus_probability;
	// Use this for initialization
	void Awake () {
	
		textmesh = GetComponent<TextMesh> ();
		init ();
	}

	public void init() {

		get_soul_num = 0;

		switch(GlobalMember.Global.item_kind){
		case 2:
			reinforce_num = GlobalMember.Global.myAccessory_int[GlobalMember.Global.item_num];
			break;
		case 3:
			reinforce_num = GlobalMember.Global.myItem_int[GlobalMember.Global.item_num];
			break;
		}
		// Levels outside 0 to 4 keep the previous base value.
		switch(reinforce_num) {
		case 0:
			one_probability = 80f;
			break;
		case 1:
			one_probability = 35f;
			break;
		case 2:
			one_probability = 20f;
			break;
		case 3:
			one_probability = 12.5f;
			break;
		case 4:
			one_probability = 8f;
			break;
		}
		plus_probability = 0f;
		text.Remove(0, text.Length);
		text.Append("+");
		text.AppendFormat("{0}", plus_probability);
		text.Append ("%");
		textmesh.text =  text.ToString();
		transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_text(text.ToString());
	}

	public void trans_text() {
		get_soul_num += 1;
		// For example, a base of 20 with 10 souls gives 20*10/50 = 4.
		plus_probability = one_probability * get_soul_num / max_soul_num;

		// Within 0.4 of the marker, the full base applies. More than 0.4 to its right gives zero.
		// Anything further left keeps the value based on the soul count.
		if(Mathf.Abs(transform.parent.localPosition.x - _bar_perfect.localPosition.x) <= 0.4f) {
			plus_probability = one_probability;
		}else if(transform.parent.localPosition.x - _bar_perfect.localPosition.x > 0.4f) {
			plus_probability = 0f;
		}
		text.Remove(0, text.Length);
		text.Append("+");
		text.AppendFormat("{0}", plus_probability);
		text.Append ("%");
		textmesh.text =  text.ToString();
		transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_text(text.ToString());
	}
}
