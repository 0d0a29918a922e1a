/*
 * Equips the item selected in GlobalMember.Global when touch is called. It records the choice
 * through item_equip_manager, tells Dorothy's PlayerController to update the matching category,
 * refreshes the first six status children and closes the parent panel. During the tutorial, the
 * first touch after Awake also restarts the pointer and dark overlay objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class item_equip : MonoBehaviour
{
    public GameObject _Dorothy;
    public GameObject _finger;

    public Transform _status;
    
    public GameObject _equip_manager;

    public GameObject _tutorial_black;
    int tutorial_clear;
    
    void Awake()
    {
        _Dorothy = GameObject.Find("Dorothy");
        
        tutorial_clear = 0;
    }
    
    public void touch()
    {
        if (GlobalMember.Global.dorothyData.tutorial == 0 && tutorial_clear == 0)
        {
            // Turning each object off and then on again restarts it; tutorial_clear limits this to
            // one touch per instance.
            _finger.SetActive(false);
            _finger.SetActive(true);
            
            _tutorial_black.SetActive(false);
            _tutorial_black.SetActive(true);
            
            tutorial_clear++;
        }
        
        _equip_manager.GetComponent<item_equip_manager>().equip_save(GlobalMember.Global.item_kind, GlobalMember.Global.item_num);    
        
        switch (GlobalMember.Global.item_kind)
        {
            case 0:
                _Dorothy.GetComponent<PlayerController>().weaponchange();
                break;
            case 1:
                _Dorothy.GetComponent<PlayerController>().clotheschange();
                break;
            case 2:
                _Dorothy.GetComponent<PlayerController>().accessory_equip(true);
                break;
            default:
                break;
        }
        for (int i = 0; i < 6; i++)
        {
            _status.GetChild(i).gameObject.GetComponent<my_status>().trans_status();
        }

        transform.parent.gameObject.SetActive(false);
    }
}
