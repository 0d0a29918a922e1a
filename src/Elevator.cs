/*
 * Moves a Spine-animated platform up or down by a fixed distance, one trip at a time, and carries
 * the player standing on it. Trips are driven by the animation's "event_end" event. It toggles
 * move_bool and launches the move coroutine on the first event and every second one after. The
 * coroutine walks y away from tempy until it has gone dis, then flips up_bool for the next trip.
 * Collisions parent the player to the platform so she rides along.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class elevator : MonoBehaviour {
    private SkeletonAnimation skeletonAnimation;  //스파인 애니메이션

    public float speed; //움직이는 속도
    public float dis;   //움직이는 거리

    public bool up_bool;    //위로 가는지

    private bool move_bool; //움직임 멈가 bool

    private float x;   //x축
    private float y;    //y축
    /// <summary>
    /// Y where the current trip began; move ends a trip once the gap between tempy and y reaches
    /// dis.
    /// </summary>
    private float tempy;    //새로운 y축 for dis조절

    private void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();

        y = transform.localPosition.y;
        x = transform.localPosition.x;
        tempy = y;
    }

    void Start()
    {
        //스파인 이벤트 함수
        skeletonAnimation.state.Event += OnEvent;

        // Inside this map_pm range the platform starts one trip away, at y plus or minus dis, and
        // up_bool is flipped so its first trip brings it back to the placed position.
        if (GlobalMember.Global.map_pm < 0 && GlobalMember.Global.map_pm > -50)
        {
            if (up_bool)
            {
                y += dis;
                tempy = y;
                transform.localPosition = new Vector3(x, y, 0);
                up_bool = false;
            }
            else
            {
                y -= dis;
                tempy = y;
                transform.localPosition = new Vector3(x, y, 0);
                up_bool = true;
            }
        }
    }

    //스파인 이벤트 함수
    private void OnEvent(Spine.TrackEntry trackEntry, Spine.Event e)
    {
        switch (e.Data.name)
        {
            case "event_end":
                skeletonAnimation.AnimationState.SetAnimation(0, "idle", true);
                if (move_bool)
                {
                    move_bool = false;
                }
                else
                {
                    move_bool = true;
                    // move never clears move_bool, so after a trip the next event_end only sets it
                    // false and starts nothing.
                    StartCoroutine("move");
                }

                break;
        }
    }

    //플레이어와 충돌시 이동 멈춤
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.transform.name == "Dorothy")
        {
            // Only a player above the platform's local y counts as riding; parenting makes the
            // coroutine's position writes carry her until OnCollisionExit2D unparents her.
            if (other.transform.localPosition.y > transform.localPosition.y)
            {
                other.gameObject.GetComponent<PlayerController>().moving_block();
                other.transform.parent = transform;
            }
            // While not moving, contact only plays "stop"; a trip itself starts from OnEvent, not
            // from here.
            if (!move_bool)
            {
                skeletonAnimation.AnimationState.SetAnimation(0, "stop", false);
            }
        }
    }

    //플레이어와 충돌 해제시
    private void OnCollisionExit2D(Collision2D other)
    {
        if (other.transform.name == "Dorothy")
        {
            other.gameObject.GetComponent<PlayerController>().moving_block_out();
            other.transform.parent = null;
        }
    }

    
    //움직이는 코루틴
    public IEnumerator move()
    {
        while (true)
        {
            // Steps by speed every frame, not scaled by Time.deltaTime. Example: speed 0.05 and
            // dis 3 take 60 frames per trip. The last step may pass dis, and that point becomes
            // the new tempy.
            if (up_bool)
            {
                y += speed;
                if(Mathf.Abs(tempy - y) >= dis)
                {
                    up_bool = false;
                    transform.localPosition = new Vector3(x, y, 0);
                    skeletonAnimation.AnimationState.SetAnimation(0, "stop", false);
                    tempy = y;
                    break;
                }
            }
            else
            {
                y -= speed;
                if(Mathf.Abs(tempy - y) >= dis)
                {
                    up_bool = true;
                    transform.localPosition = new Vector3(x, y, 0);
                    skeletonAnimation.AnimationState.SetAnimation(0, "stop", false);
                    tempy = y;
                    break;
                }
            }
            transform.localPosition = new Vector3(x, y, 0);
            yield return null;
        }
    }
}
