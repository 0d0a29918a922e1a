/*
 * Pooled soul pickup. Each real activation launches it upward as a dynamic body with a random
 * impulse and starts soul_timer. Half a second after launch, staying in a trigger on layer 31
 * makes it kinematic and starts mag_move, which steps it toward Dorothy every frame. Whether it is
 * being pulled or not, soul_timer begins fading it 3.5 s after launch and deactivates it once
 * alpha reaches 0. Every disable after the first plays the sound on sibling 4 of its parent's
 * parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;

public class soul_effect : MonoBehaviour
{
    public GameObject _dorothy;
    public SkeletonAnimation skeletonAnimation;
    public float _size;

    Rigidbody2D Rigid;
    CircleCollider2D circle_hit;

    public float a;
    bool flag;
    public bool first_bool = true;

    public bool get_bool;
    public int soul_num;

    public bool first_sound = true;

    private void Awake()
    {
        Rigid = GetComponent<Rigidbody2D>();
        circle_hit = GetComponent<CircleCollider2D>();
        skeletonAnimation = GetComponent<SkeletonAnimation>();
    }

    void Start()
    {
        _dorothy = GameObject.Find("Dorothy");
    }

    private void OnDisable()
    {
        // The first disable comes from OnEnable hiding the pooled object at startup, so
        // first_sound keeps that one silent.
        if (first_sound)
        {
            first_sound = false;
        }
        else
        {
            transform.parent.parent.GetChild(4).gameObject.GetComponent<soul_sound>().audio_play();
        }
    }

    private void OnEnable()
    {
        if (first_bool)
        {
            first_bool = false;
            gameObject.SetActive(false);
        }
        else
        {
            skeletonAnimation.AnimationState.SetAnimation(0, "animation", true);
            circle_hit.isTrigger = false;
            Rigid.bodyType = RigidbodyType2D.Dynamic;
            a = 1;
            flag = false;
            get_bool = false;
            skeletonAnimation.skeleton.SetColor(new Color(1, 1, 1, a));
            // Impulse x is −1.50 to 1.49 and y is 2.00 to 2.99.
            float x = Random.Range(-150, 150) * 0.01f;
            float y = Random.Range(200, 300) * 0.01f;
            Rigid.AddForce(new Vector2(x, y), ForceMode2D.Impulse);
            // Deactivating the object stops its coroutines, so each activation begins a fresh
            // timer, and any pull from the previous use has already ended.
            StartCoroutine("soul_timer");
        }
    }

    public IEnumerator soul_timer()
    {
        yield return YieldInstructionCache.WaitForSeconds(0.2f);
        get_bool = true;
        yield return YieldInstructionCache.WaitForSeconds(0.3f);
        flag = true;
        yield return YieldInstructionCache.WaitForSeconds(3.0f);
        while(true)
        {
            // Alpha drops by 0.007 per frame, so fading from 1 to 0 takes about 143 frames.
            a -= 0.007f;
            skeletonAnimation.skeleton.SetColor(new Color(1, 1, 1, a));
            if (a <= 0)
            {
                flag = false;
                gameObject.SetActive(false);
            }
            yield return null;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        // flag turns on 0.5 s after launch and is cleared here, so the pull starts at most once
        // per activation. The activeSelf check avoids starting a coroutine on an inactive object.
        if (flag && other.gameObject.layer == 31)
        {
            flag = false;
            if(gameObject.activeSelf)
            {
                Rigid.bodyType = RigidbodyType2D.Kinematic;
                circle_hit.isTrigger = true;
                StartCoroutine("mag_move");
            }
        }
    }

    public IEnumerator mag_move()
    {
        while (true)
        {
            float x = transform.localPosition.x;
            float y = transform.localPosition.y;
            float do_x, do_y;
            // While Dorothy is on a moving block and has a parent, the parent's local position is
            // added to hers.
            if (_dorothy.GetComponent<PlayerController>().moving_block_bool)
            {
                if(_dorothy.transform.parent != null)
                {
                    do_x = _dorothy.transform.localPosition.x + _dorothy.transform.parent.localPosition.x;
                    do_y = _dorothy.transform.localPosition.y + _dorothy.transform.parent.localPosition.y;
                }
                else
                {
                    do_x = _dorothy.transform.localPosition.x;
                    do_y = _dorothy.transform.localPosition.y;
                }
            }
            else
            {
                do_x = _dorothy.transform.localPosition.x;
                do_y = _dorothy.transform.localPosition.y;
            }
            float disx = do_x - x;
            // The target is 0.5 above Dorothy. The step is divided by |disx|+|disy|, so each frame
            // moves 0.15 across both axes combined. For example, disx 3 and disy 1 give steps of
            // 0.1125 and 0.0375.
            float disy = do_y + 0.5f - y;
            float unitx = disx / (System.Math.Abs(disx) + System.Math.Abs(disy)) * 0.1f;
            float unity = disy / (System.Math.Abs(disx) + System.Math.Abs(disy)) * 0.1f;
            x += unitx * 1.5f;
            y += unity * 1.5f;
            transform.localPosition = new Vector3(x, y, -0.1f);
            yield return null;
        }
        
    }
}
