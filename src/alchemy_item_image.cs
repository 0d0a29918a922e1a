/*
 * Shows the alchemy item named by the global selection on this object's sprite: an accessory
 * sprite for kind 2, an item sprite for kind 3.
 */
using UnityEngine;

public class alchemy_item_image : MonoBehaviour {

    SpriteRenderer spriteRenderer;
    public Sprite[] _accessory = new Sprite[20];
    public Sprite[] _item = new Sprite[10];

    void Awake () {
        spriteRenderer = GetComponent<SpriteRenderer>();

    }

    /// <summary>
    /// Any other item_kind leaves the sprite unchanged.
    /// </summary>
    public void trans () {
        switch(GlobalMember.Global.item_kind) {
            case 2:
                spriteRenderer.sprite = _accessory[GlobalMember.Global.item_num];
                break;
            case 3:
                spriteRenderer.sprite = _item[GlobalMember.Global.item_num];
                break;
        }
    }
}
