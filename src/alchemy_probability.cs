/*
 * Holds the total success percent and shows it as text with a shadow copy. init resets it to 0,
 * and trans adds a bonus with a cap of 100.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class alchemy_probability : MonoBehaviour {
	private TextMesh textmesh;
	public float probability;
	
	public StringBuilder text = new StringBuilder(string.Empty, 4);
	// Use this for initialization
	void Awake () {
		textmesh = GetComponent<TextMesh> ();
	}

	void Start () {
		init ();
	}
	
	public void init() {
		probability = 0f;
		text.Remove(0, text.Length);
		text.AppendFormat("{0}", probability);
		text.Append ("%");
		textmesh.text =  text.ToString();
		transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_text(text.ToString());
	}
	
	public void trans(float plus) {
		probability += plus;
		// At 100, every decide draw from 0 to 999 falls below 1000, so the attempt always
		// succeeds.
		if(probability >= 100f) {
			probability = 100f;
		}
		text.Remove(0, text.Length);
		text.AppendFormat("{0}", probability);
		text.Append ("%");
		textmesh.text =  text.ToString();
		transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_text(text.ToString());
	}
}
