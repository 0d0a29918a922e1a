/*
 * Writes numeric labels such as upgrade levels or item counts into a TextMesh, and copies each
 * label to the text_shadow component on its first child. One StringBuilder is cleared and reused
 * for every label. Each method also sets the placement the label needs.
 */
using System.Collections.Generic;
using System.Text;
using GlobalMember;
using UnityEngine;

public class item_buildup : MonoBehaviour
{
	private TextMesh textmesh;

	public StringBuilder text = new StringBuilder(string.Empty, 4);

	private void Awake()
	{
		textmesh = gameObject.GetComponent<TextMesh>();
	}

	public void init()
	{
		// The label itself is always cleared. The shadow is cleared only when the tutorial value
		// is not 0.
		textmesh.text = null;
		if (GlobalMember.Global.dorothyData.tutorial != 0)
		{
			transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_text(null);
		}
	}

	/// <summary>
	/// Shows "+N" (3 becomes "+3") and leaves position and scale alone. A zero clears both texts.
	/// </summary>
	public void equip_buildup(int num)
	{
		if (num != 0)
		{
			text.Remove(0, text.Length);
			text.Append("+");
			text.AppendFormat("{0:D}", num);
			textmesh.text = text.ToString();
			transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_text(text.ToString());
		}
		else
		{
			text.Remove(0, text.Length);
			textmesh.text = text.ToString();
			transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_text(text.ToString());
		}
	}

	/// <summary>
	/// Same "+N" text as equip_buildup, but centered at scale 0.04. Anchor index 0 is passed to the
	/// shadow to match MiddleCenter.
	/// </summary>
	public void buildup_num(int num)
	{
		if (num != 0)
		{
			text.Remove(0, text.Length);
			text.Append("+");
			text.AppendFormat("{0:D}", num);
			textmesh.text = text.ToString();
			transform.localPosition = new Vector3(0f, 0f, -0.03f);
			transform.localScale = new Vector3(0.04f, 0.04f, 1f);
			textmesh.anchor = TextAnchor.MiddleCenter;
			transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_text(text.ToString());
			transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_Anchor(0);
		}
		else
		{
			text.Remove(0, text.Length);
			textmesh.text = text.ToString();
			transform.localPosition = new Vector3(0f, 0f, -0.03f);
			transform.localScale = new Vector3(0.04f, 0.04f, 1f);
			textmesh.anchor = TextAnchor.MiddleCenter;
			transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_text(text.ToString());
			transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_Anchor(0);
		}
	}

	/// <summary>
	/// Shows a plain count anchored to the right, lower right of the slot. A zero changes nothing,
	/// so any earlier text stays.
	/// </summary>
	public void item_num(int num)
	{
		if (num != 0)
		{
			text.Remove(0, text.Length);
			text.AppendFormat("{0:D}", num);
			textmesh.text = text.ToString();
			transform.localPosition = new Vector3(0.6f, -0.5f, -0.03f);
			transform.localScale = new Vector3(0.035f, 0.035f, 1f);
			textmesh.anchor = TextAnchor.MiddleRight;
			transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_text(text.ToString());
			transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_Anchor(1);
		}
	}
}
