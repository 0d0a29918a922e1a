/*
 * Platform that carries the player once in one direction, then fades out and resets. When Dorothy
 * lands on it from above, she is parented to it. If it is idle, one of four move coroutines chosen
 * by way runs until the block has gone move_pos. That coroutine then starts init, which fades the
 * sprite out, drops the player, snaps the block back to start_pos and fades it in again.
 * move_state keeps another landing from starting a second run until init finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class one_way_block : MonoBehaviour {
    
    SpriteRenderer spriteRenderer;
    BoxCollider2D box;
    Transform _dorothy;


    /// <summary>
    /// 0 moves up, 1 down, 2 right and 3 left; any other value never moves.
    /// </summary>
    public int way;  //움직이는 방향
    
    public float speed; //속도

    public float move_pos;  //최대로 움직일 수 있는 거리 

    /// <summary>
    /// When true, Start leaves the block at its placed position whatever the save and map_pm state.
    /// </summary>
    public bool fixed_bool;

    private Vector3 start_pos;  //시작 위치
    private Vector3 trans_pos;  //변하는 위치
    private bool move_state;    //움직이는지 안움직이는지
    /// <summary>
    /// Sprite alpha shared by both fade loops in init; it goes from 1 down to about 0 and back up.
    /// </summary>
    private float a;    //투명도
    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        box = GetComponent<BoxCollider2D>();

        start_pos = transform.localPosition;
        trans_pos = start_pos;

        //default 0.01
        //0.01 _ 1
        //0.1 _ 10
        //0.2 _ 20 (빠름)
        speed = speed * 0.01f;

        a = 1;

        move_state = false;
    }

    void Start()
    {
        //세이브로 불당겨진게 아니라면 사라질 블럭을 미리 밑에 놔둠
        //사라질 블록을 잡을 경우 이 블록은 원래대로 위로 올라옴
        if (!fixed_bool && !GlobalMember.Global.save_use_bool && GlobalMember.Global.map_pm < 0 && GlobalMember.Global.map_pm > -50)
        {
            // The block moves to the far end of its path and way is reversed, so its trip leads
            // back toward where it was placed. Example: way 0 with move_pos 2 raises start_pos by
            // 2 and sets way 1, so the block later moves down 2 to the placed height. init also
            // resets to this shifted start_pos.
            switch (way)
            {
                case 0:
                    start_pos.y += move_pos;
                    trans_pos = start_pos;
                    transform.localPosition = trans_pos;
                    way = 1;
                    break;
                case 1:
                    start_pos.y -= move_pos;
                    trans_pos = start_pos;
                    transform.localPosition = trans_pos;
                    way = 0;
                    break;
                case 2:
                    start_pos.x += move_pos;
                    trans_pos = start_pos;
                    transform.localPosition = trans_pos;
                    way = 3;
                    break;
                case 3:
                    start_pos.x -= move_pos;
                    trans_pos = start_pos;
                    transform.localPosition = trans_pos;
                    way = 2;
                    break;
            }
        }

    }

    public IEnumerator init()
    {
        while (true)
        {
            // Alpha drops by 0.01 per unpaused frame, so fading out takes about 100 frames; the
            // collider is collapsed at the end so the player no longer stands on it.
            if (Time.timeScale != 0)
            {
                //투명하게 사라짐
                a = a - 0.01f;
                spriteRenderer.color = new Vector4(1, 1, 1, a);
                if (a <= 0)
                {
                    box.size = new Vector2(0,0);
                    break;
                }
            }
            yield return null;
        }

        //붙잡고 있다가 다시 떨어짐(재사용 가능하도록 원상복귀)
        _dorothy.gameObject.GetComponent<PlayerController>().moving_block_out();
        // moving_block_out and unparenting act on the transform kept from the last Dorothy
        // contact, whether or not she is still on the block.
        _dorothy.transform.parent = null;

        // The jump back to start_pos happens while the sprite is fully transparent.
        trans_pos = start_pos;
        transform.localPosition = start_pos;
        while (true)
        {
            if (Time.timeScale != 0)
            {
                //다시 나타남(원상복귀)
                a = a + 0.01f;
                spriteRenderer.color = new Vector4(1, 1, 1, a);
                if (a >= 1)
                {
                    move_state = false;
                    // Restoring the collider and clearing move_state re-arm the block for the next
                    // landing.
                    box.size = new Vector2(2.2f, 0.4f);
                    break;
                }
            }
            yield return null;
        }
            
    }

    
    //오른쪽으로 움직이는 코루틴
    public IEnumerator right_move()
    {
        while (true)
        {
            if (Time.timeScale != 0)
            {
                trans_pos.x = trans_pos.x + speed;
                // The break comes before the position write, so the block stays at its last step
                // inside move_pos; the other three moves follow the same pattern, and init
                // overwrites trans_pos afterwards.
                if (trans_pos.x - start_pos.x >= move_pos)
                    break;
                transform.localPosition = trans_pos;
            }
            yield return null;
        }
        StartCoroutine("init");

    }

    //왼쪽으로 움직이는 코루틴
    public IEnumerator left_move()
    {
        while (true)
        {
            if (Time.timeScale != 0)
            {
                trans_pos.x = trans_pos.x - speed;
                if (start_pos.x - trans_pos.x >= move_pos)
                    break;
                transform.localPosition = trans_pos;
            }
            yield return null;
        }
        StartCoroutine("init");

    }

    //위로 올라가는 코루틴
    public IEnumerator up_move()
    {
        while (true)
        {
            if (Time.timeScale != 0)
            {
                trans_pos.y = trans_pos.y + speed;
                if (trans_pos.y - start_pos.y >= move_pos)
                    break;
                transform.localPosition = trans_pos;
            }
            yield return null;
        }
        StartCoroutine("init");

    }

    //밑으로 내려가는 코루틴
    public IEnumerator down_move()
    {
        while (true)
        {
            if (Time.timeScale != 0)
            {
                trans_pos.y = trans_pos.y - speed;
                if (start_pos.y - trans_pos.y >= move_pos)
                    break;
                transform.localPosition = trans_pos;
            }
            yield return null;
        }
        StartCoroutine("init");

    }

    //블락 오븐젝트가 가지고 있는 boxcollider와 player가 충돌시 발동
    //블럭 위에 플레이어가 있을시 moving_block함수 발동(점프관련)
    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.transform.name == "Dorothy")
        {
            // _dorothy is stored on any Dorothy contact, from any side, so init can release her
            // later.
            _dorothy = other.transform;
        }
        // Only the player's own contact from above starts a ride.
        if (other.transform.name == "Dorothy" && _dorothy.localPosition.y > transform.localPosition.y)
        {
            _dorothy.gameObject.GetComponent<PlayerController>().moving_block();
            _dorothy.transform.parent = gameObject.transform;
            // Landing again during a run or fade re-parents the player but starts no second
            // coroutine.
            if (!move_state)
            {
                move_state = true;
                switch (way)
                {
                    case 0:
                        StartCoroutine("up_move");
                        break;
                    case 1:
                        StartCoroutine("down_move");
                        break;
                    case 2:
                        StartCoroutine("right_move");
                        break;
                    case 3:
                        StartCoroutine("left_move");
                        break;
                }
            }
        }
    }

    //충돌 해제시 
    private void OnCollisionExit2D(Collision2D other)
    {
        // Only the player leaving unparents her; other objects come and go.
        if (other.transform.name != "Dorothy") return;
        _dorothy.gameObject.GetComponent<PlayerController>().moving_block_out();
        _dorothy.transform.parent = null;
    }
}
