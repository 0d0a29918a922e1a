/*
 * Shows and hides two key icons, child 0 for the key and child 1 for the boss key. Awake shows
 * each one whose global flag is set, and the use methods only hide the icon without clearing those
 * flags.
 */
using UnityEngine;

public class key_manager : MonoBehaviour {

	void Awake()
    {
        if (GlobalMember.Global.key)
        {
            key_get();
        }
        if (GlobalMember.Global.boss_key)
        {
            boss_key_get();
        }
    }
	public void key_get()
    {
        transform.GetChild(0).gameObject.SetActive(true);
    }

    public void boss_key_get()
    {
        transform.GetChild(1).gameObject.SetActive(true);
    }

    public void key_use()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }

    public void boss_key_use()
    {
        transform.GetChild(1).gameObject.SetActive(false);
    }
}
