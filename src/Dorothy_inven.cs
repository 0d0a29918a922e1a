/*
 * Shows one inventory slot's item sprite and, when the slot is clicked, publishes the chosen item
 * to shared global state and reopens the item-info panel. image_get picks the sprite from one of
 * four arrays chosen by item_kind, which callers must set before calling it. init blanks the
 * sprite, and a blank sprite makes a click only hide the panel. A click also moves sibling 25 onto
 * this slot's remembered position. If the grandparent is named "reinforce" or "alchemy", the click
 * copies the item's stored level into that screen's component.
 */
using UnityEngine;

public class Dorothy_inven : MonoBehaviour
{
    public GameObject _item_infor;
    public GameObject _finger;
    public GameObject _tutorial_black;

    /// <summary>
    /// Four sprite tables indexed by item_num; item_kind 0, 1, 2 or 3 selects Sword, cloth,
    /// accessory or other, so other holds fewer entries than the rest.
    /// </summary>
    public Sprite[] Sword = new Sprite[31];
    public Sprite[] cloth = new Sprite[31];
    public Sprite[] accessory = new Sprite[31];
    public Sprite[] other = new Sprite[20];

    SpriteRenderer spriteRenderer;

    public int item_kind;
    public int item_num;
    /// <summary>
    /// Captured in Awake, before the tutorial click can move the slot, so sibling 25 is placed on
    /// the slot's starting position.
    /// </summary>
    Vector3 inven_pos;

    int tutorial_clear;

    private void Awake()
    {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        item_kind = 0;
        item_num = 0;
        inven_pos = transform.localPosition;
        tutorial_clear = 0;
    }

    public void init()
    {
        spriteRenderer.sprite = null;
    }

    /// <summary>
    /// An item_kind outside 0–3 leaves the sprite unchanged but still records item_num.
    /// </summary>
    public void image_get(int num)
    {
        item_num = num;
        switch (item_kind)
        {
            case 0:
                spriteRenderer.sprite = Sword[item_num];
                break;
            case 1:
                spriteRenderer.sprite = cloth[item_num];
                break;
            case 2:
                spriteRenderer.sprite = accessory[item_num];
                break;
            case 3:
                spriteRenderer.sprite = other[item_num];
                break;
        }
    }

    private void OnMouseDown()
    {
        // A null sprite marks an empty slot; clicking it hides the info panel instead.
        if (spriteRenderer.sprite != null)
        {
            transform.parent.GetChild(25).transform.localPosition = inven_pos;
            GlobalMember.Global.item_kind = item_kind;
            GlobalMember.Global.item_num = item_num;
            // Turning the panel off and on makes its components' OnEnable run again, even when it
            // was already open.
            _item_infor.SetActive(false);
            _item_infor.SetActive(true);

            if (transform.parent.parent.name == "reinforce")
            {
                switch (item_kind)
                {
                    case 0:
                        transform.parent.parent.GetChild(2).GetChild(4).gameObject.GetComponent<item_reinforce>().reinforce_num = GlobalMember.Global.myWeapon_int[item_num];
                        break;
                    case 1:
                        transform.parent.parent.GetChild(2).GetChild(4).gameObject.GetComponent<item_reinforce>().reinforce_num = GlobalMember.Global.myClothes_int[item_num];
                        break;
                }
            }
            else if (transform.parent.parent.name == "alchemy")
            {
                switch (item_kind)
                {
                    case 2:
                        transform.parent.parent.GetChild(2).GetChild(4).gameObject.GetComponent<item_alchemy>().reinforce_num = GlobalMember.Global.myAccessory_int[item_num];
                        break;
                    case 3:
                        transform.parent.parent.GetChild(2).GetChild(4).gameObject.GetComponent<item_alchemy>().reinforce_num = GlobalMember.Global.myItem_int[item_num];
                        break;
                }
            }

            // tutorial_clear counts clicks on this slot, so the tutorial pointer, the slot move
            // and the dark overlay happen only on its first click while the tutorial flag is 0.
            if (GlobalMember.Global.dorothyData.tutorial == 0 && tutorial_clear == 0)
            {
                _finger.SetActive(false);
                _finger.SetActive(true);
                transform.localPosition = new Vector3(-1.38f, 1.38f, -0.01f);
                _tutorial_black.SetActive(false);
                _tutorial_black.SetActive(true);
            }

            tutorial_clear += 1;
        }
        else
            _item_infor.SetActive(false);
    }
}
