/*
 * Handles a click on a reinforce option for certain item kinds. It opens the alchemy view and
 * switches music when there is enough Soul, or shows a notice otherwise.
 */
using GlobalMember;
using UnityEngine;

public class item_alchemy : MonoBehaviour
{
	public GameObject _alchemy;

	public GameObject _camera;

	public GameObject _max_balloon;

	public int reinforce_num;

	private void OnMouseDown()
	{
		if (GlobalMember.Global.item_kind == 2)
		{
			soul_check();
		}
		else if (GlobalMember.Global.item_kind == 3 && GlobalMember.Global.item_num == 0)
		{
			soul_check();
		}
		// The parent panel closes after every click, whether or not the item kind matched.
		transform.parent.gameObject.SetActive(false);
	}

	private void soul_check()
	{
		// Levels above 4 are treated as maxed. Otherwise the cost is (reinforce_num + 1) × 500;
		// level 2 needs 1500 Soul.
		if (reinforce_num > 4)
		{
			_max_balloon.SetActive(true);
		}
		else if (GlobalMember.Global.dorothyData.Soul >= (reinforce_num + 1) * 500)
		{
			_alchemy.SetActive(true);
			_camera.GetComponent<Camera_init>().BGM_trans(2);
		}
		else
		{
			// Not enough Soul: child 3 of the grandparent is turned on.
			transform.parent.parent.GetChild(3).gameObject.SetActive(true);
		}
	}
}
