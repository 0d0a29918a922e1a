/*
 * On click with a weapon or clothes selected, opens _reinforce and calls BGM_trans(1) if at least
 * reinforce_num + 1 reinforce stones are held (so 2 needs 3); otherwise it activates the
 * grandparent's fourth child. The parent object closes in every case.
 */
using UnityEngine;

public class item_reinforce : MonoBehaviour {

    public GameObject _reinforce;
    public GameObject _camera;
    public int reinforce_num;

    void OnMouseDown()
    {
        if (GlobalMember.Global.item_kind == 0 || GlobalMember.Global.item_kind == 1)
        {
            if (GlobalMember.Global.myItem.reinforce_stone >= (reinforce_num +1))
            {
                _reinforce.SetActive(true);
                _camera.GetComponent<Camera_init>().BGM_trans(1);
            }
            else
            {
                transform.parent.parent.GetChild(3).gameObject.SetActive(true);
            }
        }
        transform.parent.gameObject.SetActive(false);
    }
}
