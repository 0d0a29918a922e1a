/*
 * Inventory category tab whose object name, read in Awake, fixes one of four categories. Clicking
 * it moves sibling 4 onto the tab and refills the item list through the matching item_manager
 * insert method. It then hides the item-info panel.
 */
using UnityEngine;

public class Dorothy_inven_kind : MonoBehaviour
{
    public GameObject _item_inven;
    public GameObject _item_infor;
    Vector3 iconposition;
    int num;

    private void Awake()
    {
        iconposition = transform.localPosition;
        // An unrecognised name leaves num at 0, so that tab behaves as the sword tab.
        switch (name)
        {
            case "sword":
                num = 0;
                break;
            case "clothes":
                num = 1;
                break;
            case "accessary":
                num = 2;
                break;
            case "item":
                num = 3;
                break;
        }
    }

    /// <summary>
    /// The parameter shadows the num field; OnMouseDown passes the field, while other callers may
    /// pick any category.
    /// </summary>
    public void trans_select(int num)
    {
        transform.parent.GetChild(4).transform.localPosition = iconposition;
        switch (num)
        {
            case 0:
                _item_inven.GetComponent<item_manager>().sword_insert();
                break;
            case 1:
                _item_inven.GetComponent<item_manager>().clothes_insert();
                break;
            case 2:
                _item_inven.GetComponent<item_manager>().accessory_insert();
                break;
            case 3:
                _item_inven.GetComponent<item_manager>().item_insert();
                break;
        }
        _item_infor.SetActive(false);
    }

    private void OnMouseDown()
    {
        trans_select(num);
    }
}
