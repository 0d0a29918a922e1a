/*
 * Switches between two sprites, starting with index 0; trans(num) shows _image[num].
 */
using UnityEngine;

public class die_retry_image : MonoBehaviour
{
    public Sprite[] _image = new Sprite[2];
    SpriteRenderer spriteRenderer;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        trans(0);
    }

    public void trans(int num)
    {
        spriteRenderer.sprite = _image[num];
    }
}
