/*
 * Counts the presses left before an alchemy brew starts. init sets the count to the selected
 * entry's value in myAccessory_int or myItem_int plus one, and resets the collider and child
 * visuals. While presses remain, each press lowers the beaker and updates the mix count, and each
 * release raises it, shows child 0 and spends one press. Once none remain, a press shrinks the
 * collider to nothing and starts the liquid burst that leads to the result.
 */
using UnityEngine;

public class alchemy_play : MonoBehaviour {

	public GameObject _beaker;
	public GameObject _mix_num;
	public GameObject _liquid_manager;
	BoxCollider2D boxcol;

	public int alchemy_num;

	// Use this for initialization
	void Awake () {
	
		boxcol = GetComponent<BoxCollider2D> ();
	}

	void OnEnable () {
		init ();
	}

	public void init() {
		if(GlobalMember.Global.item_kind == 2){
			alchemy_num = GlobalMember.Global.myAccessory_int[GlobalMember.Global.item_num]+1;
		}
		else {
			alchemy_num = GlobalMember.Global.myItem_int[GlobalMember.Global.item_num]+1;
		}
		boxcol.size = new Vector2 (3.2f, 1.5f);
		transform.GetChild (1).gameObject.SetActive(true);
		transform.GetChild (2).gameObject.SetActive(false);
	}

	void OnMouseDown() {
		if (GlobalMember.Global.item_kind == 2) {
			if (alchemy_num > 0) {
				_beaker.GetComponent<alchemy_beaker> ().down ();
				_mix_num.GetComponent<reinforce_smelting_num> ().trans ();
			} else {
				// A zero-size collider stops further clicks from reaching this object.
				boxcol.size = new Vector2 (0f, 0f);
				_liquid_manager.GetComponent<alchemy_liquid_manager> ().liquid_show ();
			}
		}else {
			if (alchemy_num > 0) {
				_beaker.GetComponent<alchemy_beaker> ().down ();
				_mix_num.GetComponent<reinforce_smelting_num> ().trans ();
			} else {
				boxcol.size = new Vector2 (0f, 0f);
				_liquid_manager.GetComponent<alchemy_liquid_manager> ().liquid_show ();
			}
		}
	}

	void OnMouseUp() {
		if (GlobalMember.Global.item_kind == 2) {
			if (alchemy_num > 0) {
				_beaker.GetComponent<alchemy_beaker> ().up ();
				transform.GetChild (0).gameObject.SetActive (true);
				alchemy_num -= 1;
			} else {

			}
		}else {
			if (alchemy_num > 0) {
				_beaker.GetComponent<alchemy_beaker> ().up ();
				transform.GetChild (0).gameObject.SetActive (true);
				alchemy_num -= 1;
			} else {
				
			}
		}
	}
}
