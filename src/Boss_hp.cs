/*
 * Tracks boss health and resizes a bar to match the fraction of health left.
 */
using UnityEngine;

public class Boss_hp : MonoBehaviour {
	public float hp;
	public float Maxhp;
	// Use this for initialization
	void Start () {
	
	}

	public void get_maxhp(float new_hp) {
		Maxhp = new_hp;
		hp = Maxhp;
	}
	
	public void trans_bar() {
		// At 50 of 100 health, the bar shifts left by 1.1475 units and is half as wide.
		transform.localPosition = new Vector3(-((Maxhp - hp)/Maxhp)*2.295f, 0, -0.1f);
		transform.localScale = new Vector3(hp/Maxhp, 1f, 1f);
		
	}
}
