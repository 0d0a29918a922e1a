using UnityEngine;

/// <summary>
/// Icon of one equip slot (child 0 of the slots under item_equip_manager: 0 potion, 1 weapon,
/// 2 clothes, 3..5 accessories). Tapping a worn accessory takes it off.
/// </summary>
public class my_equip : MonoBehaviour
{
    public Sprite[] Sword = new Sprite[31];
    public Sprite[] cloth = new Sprite[31];
    public Sprite[] accessory = new Sprite[31];
    public Sprite[] other = new Sprite[20];
    public Transform _status;

    SpriteRenderer spriteRenderer;
    int slot;
    int item_id = -1;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void equip_item(int id)
    {
        slot = transform.parent.GetSiblingIndex();
        item_id = id;
        if (id == -1)
        {
            spriteRenderer.sprite = null;
            return;
        }
        switch (slot)
        {
            case 0: spriteRenderer.sprite = other[id]; break;
            case 1: spriteRenderer.sprite = Sword[id]; break;
            case 2: spriteRenderer.sprite = cloth[id]; break;
            default: spriteRenderer.sprite = accessory[id]; break;
        }
    }

    void OnMouseDown()
    {
        // Only a filled accessory slot can be emptied; weapon, clothes and potion always stay on.
        if (slot >= 3 && item_id != -1)
        {
            transform.parent.parent.gameObject.GetComponent<item_equip_manager>().accessory_out(slot - 3);
            GameObject.Find("Dorothy").GetComponent<PlayerController>().accessory_equip(false);
            for (int i = 0; i < 6; i++)
            {
                _status.GetChild(i).gameObject.GetComponent<my_status>().trans_status();
            }
        }
    }
}
