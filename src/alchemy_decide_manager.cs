/*
 * Rolls the outcome of an alchemy attempt, shows the success or fail result with its sound, and on
 * success raises the count of the chosen accessory or potion in the shared global data. decide
 * reads the chance as a percent from the alchemy_probability component and compares it, times 10,
 * against a draw from 0 to 999. A successful roll saves through item_data and refreshes the item
 * list. For accessories it also re-equips the player object, which Awake finds by name.
 */
using UnityEngine;

public class alchemy_decide_manager : MonoBehaviour {

	private AudioSource audio_s;

	public Transform _result;
	public GameObject _probability;
	public GameObject _white;
	public GameObject _success;
	public GameObject _fail;
	public GameObject _GM;
	public GameObject _Dorothy;
	public GameObject _item_manager;
	public GameObject _potion_buildup;

	public AudioClip[] _sound = new AudioClip[2];
	
	// Use this for initialization
	void Awake () {

		audio_s = GetComponent<AudioSource>();
		// This is looked up by name, so the scene must contain an object called Dorothy, and it
		// replaces any value set in the inspector.
		_Dorothy = GameObject.Find("Dorothy");
	}
	
	public void decide() {
		// Range with int bounds excludes the top, so draws run from 0 to 999. A 37.5% chance
		// becomes 375, so draws of 0 to 374 succeed.
		int value = Random.Range(0,1000);

		_result.gameObject.SetActive(true);

		if(value < _probability.GetComponent<alchemy_probability>().probability*10){
			alchemy_success();
			audio_s.clip=_sound[0];
		}else {
			alchemy_fail();
			audio_s.clip=_sound[1];
		}
		audio_s.Play();

		_result.GetChild(1).gameObject.GetComponent<alchemy_item_image>().trans();
		_result.GetChild(1).GetChild(0).gameObject.GetComponent<reinforce_plus>().trans();
	}

	private void alchemy_success() {
		reinforce_plus ();
		_white.SetActive(true);
		_success.SetActive(true);

		for(int i = 0; i < 3; i++){
			_result.GetChild(0).GetChild(i).gameObject.GetComponent<alchemy_result_title>().trans(true);
		}
	}

	private void alchemy_fail() {
		for(int i = 0; i < 3; i++){
			_result.GetChild(0).GetChild(i).gameObject.GetComponent<alchemy_result_title>().trans(false);
		}
		_fail.SetActive(true);
	}

	private void reinforce_plus() {
		// Kind 2 updates myAccessory and kind 3 updates myItem. Any other kind changes nothing in
		// this switch but still reaches item_insert below.
		switch(GlobalMember.Global.item_kind){
		case 2:
			switch(GlobalMember.Global.item_num){
			case 0:
				GlobalMember.Global.myAccessory.Witchs_Soul += 1;
				break;
			case 1:
				GlobalMember.Global.myAccessory.Sylphs_Gloves += 1;
				break;
			case 2:
				GlobalMember.Global.myAccessory.Vampire_teeth += 1;
				break;
			case 3:
				GlobalMember.Global.myAccessory.Bloodstained_Gauntlets += 1;
				break;
			case 4:
				GlobalMember.Global.myAccessory.Orcs_serum += 1;
				break;
			case 5:
				GlobalMember.Global.myAccessory.Soulful_bottle += 1;
				break;
			case 6:
				GlobalMember.Global.myAccessory.Harpys_Feather += 1;
				break;
			case 7:
				GlobalMember.Global.myAccessory.Trolls_Belt += 1;
				break;
			case 8:
				GlobalMember.Global.myAccessory.Stone_of_vitality += 1;
				break;
			case 9:
				GlobalMember.Global.myAccessory.Scarecrow_Brain += 1;
				break;
			case 10:
				GlobalMember.Global.myAccessory.Steel_Heart += 1;
				break;
			case 11:
				GlobalMember.Global.myAccessory.Lion_Brave += 1;
				break;
			}
			_GM.GetComponent<item_data>().SaveAccessory();
			_GM.GetComponent<item_data>().load_data_trans();
			_Dorothy.GetComponent<PlayerController>().accessory_equip(true);

			break;
		case 3:
			switch(GlobalMember.Global.item_num){
			case 0:
				GlobalMember.Global.myItem.potion += 1;
				break;
			}
			_GM.GetComponent<item_data>().SaveItem();
			_GM.GetComponent<item_data>().load_data_trans();
			break;
		}

		// Every kind other than 2 takes the item branch and refreshes the potion display,
		// including kinds the switch above did not match.
		if(GlobalMember.Global.item_kind == 2) {
			_item_manager.GetComponent<item_manager>().accessory_insert();
		}
		else {
			_item_manager.GetComponent<item_manager>().item_insert();
			_potion_buildup.GetComponent<potion_buildup>().buildup_num(GlobalMember.Global.myItem.potion);
		}
	}
}
