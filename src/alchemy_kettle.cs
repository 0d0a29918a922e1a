/*
 * When an object tagged alchemy_soul enters the kettle trigger, this advances both bars, drops a
 * liquid at the soul's x, updates the bonus chance, spends 10 Soul and saves, then refreshes the
 * soul count and hides the soul.
 */
using UnityEngine;
using UnityEngine.UI;

public class alchemy_kettle : MonoBehaviour {

	public GameObject _bar_select;
	public GameObject _bar_black;
	public GameObject _liquid_manager;
	public GameObject _plus_probability;
	public GameObject _soul_num;
	public GameObject _GM;
	
	void OnTriggerEnter2D(Collider2D other){
		if (other.CompareTag ("alchemy_soul")) {
			_bar_select.GetComponent<alchemy_bar_select>().bar_trans();
			_bar_black.GetComponent<alchemy_bar_black>().bar_trans();

			float liquid_x;
			liquid_x = other.transform.localPosition.x;
			_liquid_manager.GetComponent<alchemy_liquid_manager>().liquid_select(liquid_x);

			_plus_probability.GetComponent<alchemy_plus_probability>().trans_text();

			GlobalMember.Global.dorothyData.Soul-=10;
			_GM.GetComponent<GM>().SaveData();
			
			_soul_num.GetComponent<alchemy_soul_num>().trans();
			other.gameObject.SetActive(false);
		}
	}
}
