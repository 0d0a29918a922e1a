using UnityEngine;

public class jail_col : MonoBehaviour {
    private int lever_num; //어떤 레버에 연결됐는지

    // Use this for initialization
    void Start () {
        // Read once in Start; changing the jail's lever_num later has no effect here.
        lever_num = transform.parent.gameObject.GetComponent<jail>().lever_num;
    }
    
    //플레이어의 무기와 충돌시 부모 오브젝트 jail hurt 발동
    private void OnTriggerEnter2D(Collider2D other)
    {
        // lever_bool true means the lever is still closed; hits only count while it is closed.
        if (GlobalMember.Global.lever_bool[lever_num] && other.name == "Weapon_hitbox")
        {
            transform.parent.gameObject.GetComponent<jail>().hurt();
        }
    }
}
