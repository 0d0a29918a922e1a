/*
 * Shows the player's current Soul count in a text mesh and its shadow child. Call trans after Soul
 * changes so the display stays current.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class alchemy_soul_num : MonoBehaviour {

	private TextMesh textmesh;
	private StringBuilder text = new StringBuilder(8);

	void Awake () {
		textmesh = GetComponent<TextMesh> ();
	}

	public void trans() {
		text.Remove (0, text.Length);
		text.AppendFormat("{0:D}", GlobalMember.Global.dorothyData.Soul);
		textmesh.text = text.ToString();

		
		transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_text(text.ToString());
	}
}
