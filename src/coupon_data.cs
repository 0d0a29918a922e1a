/*
 * Redeems entered coupon codes. Each known code adds reinforce and revival stones to the global
 * item data, saves through item_data, and sets a PlayerPrefs key to 1 so the code is refused
 * afterwards. The outcome goes to the warning panel's first child as a message index. The input is
 * then cleared, the warning shown and this panel hidden.
 */
using UnityEngine;

public class coupon_data : MonoBehaviour {
	public GameObject _GM;
	public GameObject _coupon_warning;

	void OnEnable () {
	}

	public void coupon_check( string coupon ) {
		// Empty input returns early, which leaves the panel open and shows no message.
		if( coupon == string.Empty ) {
			return;
		}
		switch(coupon) {
		case "RESENJWQEW54" :
			// GetInt returns 0 for a missing key, so an unused code passes this check, while 1
			// marks one already redeemed.
			if(PlayerPrefs.GetInt ("Rese_coupon") == 1) {
				// Index 6 is used for repeat redemptions, 4 for granted codes and 5 for unknown
				// codes.
				_coupon_warning.transform.GetChild(0).gameObject.GetComponent<coupon_warning>().text_num = 6;
			}else {
				GlobalMember.Global.myItem.reinforce_stone += 10;
				GlobalMember.Global.myItem.revival_stone += 5;
				// Unlike the other codes, this one also sets Suit to 0, saves clothes and reloads
				// the displayed data.
				GlobalMember.Global.myClothes.Suit = 0;
				_GM.GetComponent<item_data>().SaveItem();
				_GM.GetComponent<item_data>().SaveClothes();
				_GM.GetComponent<item_data>().load_data_trans();
				_coupon_warning.transform.GetChild(0).gameObject.GetComponent<coupon_warning>().text_num = 4;
				// The flag is written after the grant and save, so entering the code again takes
				// the branch above.
				PlayerPrefs.SetInt ("Rese_coupon", 1);
			}
			break;
		case "SPEC48WENFW5" :
			if(PlayerPrefs.GetInt ("Special_coupon") == 1) {
				_coupon_warning.transform.GetChild(0).gameObject.GetComponent<coupon_warning>().text_num = 6;
			}else {
				GlobalMember.Global.myItem.reinforce_stone += 40;
				GlobalMember.Global.myItem.revival_stone += 20;
				_GM.GetComponent<item_data>().SaveItem();
				_coupon_warning.transform.GetChild(0).gameObject.GetComponent<coupon_warning>().text_num = 4;
				PlayerPrefs.SetInt ("Special_coupon", 1);
			}
			break;
		case "UNIQ9SHDWE5Q" :
			if(PlayerPrefs.GetInt ("Uniq_coupon") == 1) {
				_coupon_warning.transform.GetChild(0).gameObject.GetComponent<coupon_warning>().text_num = 6;
			}else {
				GlobalMember.Global.myItem.reinforce_stone += 20;
				GlobalMember.Global.myItem.revival_stone += 10;
				_GM.GetComponent<item_data>().SaveItem();
				_coupon_warning.transform.GetChild(0).gameObject.GetComponent<coupon_warning>().text_num = 4;
				PlayerPrefs.SetInt ("Uniq_coupon", 1);
			}
			break;
		case "PLUSFWE57Z8D" :
			if(PlayerPrefs.GetInt ("Plus_coupon") == 1) {
				_coupon_warning.transform.GetChild(0).gameObject.GetComponent<coupon_warning>().text_num = 6;
			}else {
				GlobalMember.Global.myItem.reinforce_stone += 20;
				GlobalMember.Global.myItem.revival_stone += 10;
				_GM.GetComponent<item_data>().SaveItem();
				_coupon_warning.transform.GetChild(0).gameObject.GetComponent<coupon_warning>().text_num = 4;
				PlayerPrefs.SetInt ("Plus_coupon", 1);
			}
			break;
		case "OPENKOREA629" :
			if(PlayerPrefs.GetInt ("Open_coupon") == 1) {
				_coupon_warning.transform.GetChild(0).gameObject.GetComponent<coupon_warning>().text_num = 6;
			}else {
				GlobalMember.Global.myItem.reinforce_stone += 20;
				GlobalMember.Global.myItem.revival_stone += 10;
				_GM.GetComponent<item_data>().SaveItem();
				_coupon_warning.transform.GetChild(0).gameObject.GetComponent<coupon_warning>().text_num = 4;
				PlayerPrefs.SetInt ("Open_coupon", 1);
			}
			break;
		case "INDIGAMES703" :
			if(PlayerPrefs.GetInt ("Indi_coupon") == 1) {
				_coupon_warning.transform.GetChild(0).gameObject.GetComponent<coupon_warning>().text_num = 6;
			}else {
				GlobalMember.Global.myItem.reinforce_stone += 20;
				GlobalMember.Global.myItem.revival_stone += 10;
				_GM.GetComponent<item_data>().SaveItem();
				_coupon_warning.transform.GetChild(0).gameObject.GetComponent<coupon_warning>().text_num = 4;
				PlayerPrefs.SetInt ("Indi_coupon", 1);
			}
			break;
		// Matching is exact and case-sensitive.
		default :
			_coupon_warning.transform.GetChild(0).gameObject.GetComponent<coupon_warning>().text_num = 5;
			break;
			
		}
		// This clears child 2, the same coupon_input object that coupon_check reads from.
		transform.GetChild(2).gameObject.GetComponent<coupon_input>()._text = string.Empty;
		_coupon_warning.SetActive (true);
		gameObject.SetActive (false);
	}
}
