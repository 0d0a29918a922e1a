/*
 * Shows the alchemy outcome either as a sprite, on an object named deco, or as colored text from
 * the global etc_text table in the font chosen by font_num.
 */
using UnityEngine;

public class alchemy_result_title : MonoBehaviour {

	private TextMesh textmesh;
	private SpriteRenderer spriteRenderer;
	
	string[] reinforce = new string[2];
	private int language_num;
	
	public int font_num;
	public Sprite[] image = new Sprite[2];
	public Font[] font = new Font[5];

	void Awake () {

		// These defaults stay only on the deco object; every other object replaces them with
		// etc_text entries.
		reinforce [0] = "연금성공";
		reinforce [1] = "연금실패";

		if (name == "deco") {
			spriteRenderer = GetComponent<SpriteRenderer> ();
		} else {
			textmesh = GetComponent<TextMesh> ();
			reinforce [0] = GlobalMember.Global.etc_text[50];
			reinforce [1] = GlobalMember.Global.etc_text[81];
			// Every language case assigns the same font.
			switch (GlobalMember.Global.language) {
			case 0:
				textmesh.font = font [font_num];
				break;
			case 1:
				textmesh.font = font [font_num];
				break;
			default:
				textmesh.font = font [font_num];
				break;
			}
		}
	}

	public void trans(bool success_bool) {
		if (name == "deco") {
			if (success_bool) {
				spriteRenderer.sprite = image [0];
			} else {
				spriteRenderer.sprite = image [1];
			}
		} else {
		if(success_bool) {
			textmesh.text =  reinforce[0];
			// Success text is gold-yellow and failure text is red.
			textmesh.color = new Color(255f/255f, 206f/255f, 0f/255f);
		}else {
			textmesh.text =  reinforce[1];
			textmesh.color = new Color (255f/255f, 0f/255f, 0f/255f);
		}
		}
	}
}
