/*
 * Sizes an HP or SP bar from a fixed base value plus stat and accessory bonuses held in the global
 * player data. Which stat is used depends on the object's name. Start records the back piece's
 * original position and then calls trans_bar. trans_bar can be called again whenever stats or
 * equipment change.
 */
using GlobalMember;
using UnityEngine;

public class hp_sp_manager : MonoBehaviour
{
	public float basis_hp;

	public float basis_sp;

	public float current_hp;

	public float current_sp;

	private Vector3 bar_back;

	private void Start()
	{
		basis_hp = 50f;
		basis_sp = 20f;
		// Captured once, before trans_bar moves child 2, so later calls offset from the original
		// spot rather than adding up.
		bar_back = transform.GetChild(2).localPosition;
		trans_bar();
	}

	public void trans_bar()
	{
		// Each Health point adds 3 HP. For example, Health 5 gives 50 + 15 = 65.
		current_hp = basis_hp + GlobalMember.Global.dorothyData.Health * 3;
		current_sp = basis_sp + GlobalMember.Global.dorothyData.Stamina;
		// Each accessory bonus is checked across all three slots. It is added once, even if the
		// same accessory id sits in more than one slot.
		if (GlobalMember.Global.myEquip.Accessory_0 == 8 || GlobalMember.Global.myEquip.Accessory_1 == 8 || GlobalMember.Global.myEquip.Accessory_2 == 8)
		{
			current_sp += 5f;
		}
		if (GlobalMember.Global.myEquip.Accessory_0 == 4 || GlobalMember.Global.myEquip.Accessory_1 == 4 || GlobalMember.Global.myEquip.Accessory_2 == 4)
		{
			current_hp += 20f;
		}
		if (GlobalMember.Global.myEquip.Accessory_0 == 10 || GlobalMember.Global.myEquip.Accessory_1 == 10 || GlobalMember.Global.myEquip.Accessory_2 == 10)
		{
			current_sp += 3f;
			current_hp += 9f;
		}
		// Only an object named exactly hp_bar_manager shows HP; any other name shows SP.
		if (transform.name == "hp_bar_manager")
		{
			// With current_hp 65 and basis 50, the fill scales to 1.3 and shifts by 0.3 × 0.43 =
			// 0.129, half of the 0.258 that child 2 moves. The bar therefore grows to the right
			// from a fixed left side.
			transform.GetChild(1).localPosition = new Vector3((current_hp - basis_hp) / basis_hp * 0.43f, 0f, 0f);
			transform.GetChild(1).localScale = new Vector3(current_hp / basis_hp, 1f, 1f);
			transform.GetChild(2).localPosition = new Vector3(bar_back.x + (current_hp - basis_hp) / basis_hp * 0.86f, 0f, 0f);
			transform.GetChild(3).localPosition = new Vector3((current_hp - basis_hp) / basis_hp * 0.43f, 0f, -0.1f);
			transform.GetChild(3).localScale = new Vector3(current_hp / basis_hp, 1f, 1f);
			// The hp_sp component on child 3 receives the same scale and offset, so its own
			// updates match this layout.
			transform.GetChild(3).gameObject.GetComponent<hp_sp>().hp_Max_scale = current_hp / basis_hp;
			transform.GetChild(3).gameObject.GetComponent<hp_sp>().x = (current_hp - basis_hp) / basis_hp * 0.43f;
		}
		else
		{
			transform.GetChild(1).localPosition = new Vector3((current_sp - basis_sp) / basis_sp * 0.43f, 0f, 0f);
			transform.GetChild(1).localScale = new Vector3(current_sp / basis_sp, 1f, 1f);
			transform.GetChild(2).localPosition = new Vector3(bar_back.x + (current_sp - basis_sp) / basis_sp * 0.86f, 0f, 0f);
			transform.GetChild(3).localPosition = new Vector3((current_sp - basis_sp) / basis_sp * 0.43f, 0f, -0.1f);
			transform.GetChild(3).localScale = new Vector3(current_sp / basis_sp, 1f, 1f);
			transform.GetChild(3).gameObject.GetComponent<hp_sp>().sp_Max_scale = current_sp / basis_sp;
			transform.GetChild(3).gameObject.GetComponent<hp_sp>().x = (current_sp - basis_sp) / basis_sp * 0.43f;
		}
	}
}
