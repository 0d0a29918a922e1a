/*
 * Runs a dropped item pickup. Each enable restores full opacity and throws the item with a random
 * upward impulse. When parented under "equipment_manager", it also picks the sprite from item_kind
 * and item_num. get is the one-time pickup call: it plays a sound on a sibling object, then
 * get_move makes the body kinematic and floats it upward while fading it out, deactivating the
 * object once alpha reaches 0.2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class item_get : MonoBehaviour {

    private SpriteRenderer spriteRenderer;
    public GameObject _dorothy;
    public int item_kind;
    /// <summary>
    /// Sprite tables indexed by item_num, one table per item_kind 0 to 3.
    /// </summary>
    public Sprite[] _weapon = new Sprite[31];
    public Sprite[] _clothes = new Sprite[31];
    public Sprite[] _accessory = new Sprite[31];
    public Sprite[] _item = new Sprite[31];
    public int item_num;
    private float x;
    private float y;
    private float a;
    private Rigidbody2D Rigid;
    /// <summary>
    /// Set once get has been called; reset on each enable so the object can be picked up again
    /// after re-enabling.
    /// </summary>
    private bool flag;
	void Awake() {
        Rigid = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }
    void Start()
    {
        _dorothy = GameObject.Find("Dorothy");
    }
    void OnEnable()
    {
        Rigid.bodyType = RigidbodyType2D.Dynamic;
        if (transform.parent.name == "equipment_manager")
        {
            switch(item_kind)
            {
                case 0:spriteRenderer.sprite = _weapon[item_num]; break;
                case 1: spriteRenderer.sprite = _clothes[item_num]; break;
                case 2: spriteRenderer.sprite = _accessory[item_num]; break;
                case 3: spriteRenderer.sprite = _item[item_num]; break;
                default:break;
            }
        }
        a = 1;
        spriteRenderer.color = new Color(1f, 1f, 1f, a);
        flag = false;
        // Random.Range with ints excludes the upper bound, so the impulse x runs from -1.50 to
        // 1.49 and y from 2.00 to 2.99.
        float randomx = Random.Range(-150, 150) * 0.01f;
        float randomy = Random.Range(200, 300) * 0.01f;
        Rigid.AddForce(new Vector2(randomx, randomy), ForceMode2D.Impulse);
    }
    public bool get()
    {
        // A second call before the next enable returns false and starts nothing.
        if (flag)
            return false;
        StartCoroutine("get_move");
        flag = true;
        // The sound comes from the grandparent's fourth child, which must carry a soul_sound
        // component.
        transform.parent.parent.GetChild(3).gameObject.GetComponent<soul_sound>().audio_play();
        return true;
    }
    public IEnumerator get_move()
    {
        
        x = transform.localPosition.x;
        y = transform.localPosition.y;
        Rigid.velocity = new Vector2(0, 0);
        Rigid.bodyType = RigidbodyType2D.Kinematic;
        while (true)
        {
            y += 0.02f;
            a -= 0.015f;
            if(a <= 0.2f)
            {
                // Deactivating stops this coroutine after the current frame's update. Starting
                // from alpha 1 and losing 0.015 per frame, this takes 54 frames.
                gameObject.SetActive(false);
            }
            transform.localPosition = new Vector3(x, y, -0.2f);
            spriteRenderer.color = new Color(1f, 1f, 1f, a);
            yield return null;
        }
    }
}
