/*
 * Platform that ping-pongs forever along x or y between its starting local position and move_pos
 * beyond it. One of two per-frame coroutines runs it, chosen by right_left in Start. Objects on
 * layers 8 or 12 that land on it from above are parented to it so they ride along, and are
 * released when the contact ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class moving_block : MonoBehaviour {

    public bool right_left; //좌우냐 상하냐
                            //true일 경우 RL
                            //false일 경우 UD

    public float speed;     //속도

    public float move_pos;  //최대로 움직일 수 있는 거리 

    /// <summary>
    /// True while moving away from start_pos, false while returning toward it.
    /// </summary>
    private bool flag;
    
    private Vector3 start_pos;  //시작 위치
    private Vector3 trans_pos;  //변하는 위치

    private void Awake()
    {
        start_pos = transform.localPosition;
        trans_pos = start_pos;
        flag = true;
    //default 0.01
    //0.01 _ 1
    //0.1 _ 10
    //0.2 _ 20 (빠름)
        speed = speed * 0.01f;
    }

    void Start()
    {
        //각각의 코루틴 발동
        if (right_left)
            StartCoroutine("r_l");
        else
            StartCoroutine("u_d");
    }

    //움직이는 코루틴 
    public IEnumerator r_l()
    {
        while (true)
        {

            // Movement is per frame, not per second, and pauses while timeScale is 0. Example:
            // inspector speed 2 becomes 0.02, so move_pos 1 takes 50 frames each way; a turn point
            // may pass the limit by up to one step.
            if (Time.timeScale != 0)
            {
                if (flag)
                {
                    trans_pos.x = trans_pos.x + speed;
                    if (trans_pos.x - start_pos.x >= move_pos)
                    {
                        flag = false;
                    }
                }
                else
                {
                    trans_pos.x = trans_pos.x - speed;
                    if (trans_pos.x - start_pos.x <= 0)
                    {
                        flag = true;
                    }
                }
                transform.localPosition = trans_pos;
            }
            yield return null;
        }

    }

    //움직이는 코루틴 
    public IEnumerator u_d()
    {
        while (true)
        {
            
            if (Time.timeScale != 0)
            {
                if (flag)
                {
                    trans_pos.y = trans_pos.y + speed;
                    if (trans_pos.y - start_pos.y >= move_pos)
                    {
                        flag = false;
                    }
                }
                else
                {
                    trans_pos.y = trans_pos.y - speed;
                    if (trans_pos.y - start_pos.y <= 0)
                    {
                        flag = true;
                    }
                }
                transform.localPosition = trans_pos;
            }
            yield return null;
        }
        
    }
    //블록 오븐젝트가 가지고 있는 boxcollider과 player가 충돌시 발동
    //블럭 위에 플레이어가 있을시 moving_block함수 발동(점프관련)
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.layer == 8 || other.gameObject.layer == 12)
        {
            // Only a contact whose local y is above the block's counts as riding; parenting makes
            // the block's position updates move the rider too.
            if (other.transform.localPosition.y > transform.localPosition.y)
            {
                other.gameObject.GetComponent<PlayerController>().moving_block();
                other.transform.parent = gameObject.transform;
            }
        }
    }
    
    //충돌 해제시 
    private void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.layer == 8 || other.gameObject.layer == 12)
        {
            other.gameObject.GetComponent<PlayerController>().moving_block_out();
            other.transform.parent = null;
        }
    }
}
