/*
 * Moves the scarecrow boss in a loop driven by Spine animation events. Start calls pattern_select,
 * which starts pattern_0. pattern_0 walks toward Dorothy every frame, flipping to face her, until
 * she is within attack_dis, then plays a randomly chosen attack once. That attack's events set
 * MoveSpeed, and its event_end zeroes the motion and calls pattern_select to begin walking again.
 * FixedUpdate turns HorizontalMotion and MoveSpeed into the body's velocity each physics step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;

public class scarecrow : MonoBehaviour
{
    public GameObject _Dorothy;
    public Transform _boss_shot_manager;
    public SkeletonAnimation skeletonAnimation;
    TrackEntry trackEntry;
    private Rigidbody2D Enemybody;
    public float HorizontalMotion;
    public float Vertical;
    public float direction;
    public float MoveSpeed;

    string Enemy_state;
    string attack_name;
    float scale;
    float attack_dis;
    public int HP;

    

    // Start is called before the first frame update
    void Start()
    {
        // The starting x scale is kept so that facing flips preserve the boss's size.
        scale = transform.localScale.x;
        Enemybody = GetComponent<Rigidbody2D>();
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        skeletonAnimation.state.Event += OnEvent;
        MoveSpeed = 1;
        HP = 1000;
        pattern_select();

    }

    /// <summary>
    /// attack_1 moves at speed 6, attack_2 at 4, and move_end stops movement. The zero that
    /// event_end gives HorizontalMotion is overwritten at once, because pattern_0 sets it again
    /// before its first yield.
    /// </summary>
    void OnEvent(TrackEntry trackEntry, Spine.Event e)
    {
        switch(e.Data.name) {
            case "event_end":
                HorizontalMotion = 0;
                StartCoroutine("attack_tum");
                pattern_select();
                break;
            case "scarecrow_attack_1_move_start" : 
                MoveSpeed = 6;
                break;
            case "scarecrow_attack_2_move_start" : 
                MoveSpeed = 4;
                break;
            case "move_end":
                MoveSpeed = 0;
                break;
        }
    }
    
    public IEnumerator attack_tum() {
        yield return null;
    }
    void pattern_select() {
        // Resets to walking speed, since an attack may have left MoveSpeed at 0, 4 or 6.
        MoveSpeed = 1;
        if(Mathf.Abs(_Dorothy.transform.localPosition.x - transform.localPosition.x) <= 5) {
            StartCoroutine("pattern_0");
        }
        else {
            StartCoroutine("pattern_0");
        }
    }
    void shot_attack_select() {
        // Random.Range with ints excludes the upper bound, so a is 1 or 2. attack_1 triggers below
        // distance 2 and attack_2 below distance 3.
        int a = Random.Range(1, 3);
        attack_name = "attack_" + $"{a}";
        if(a == 1) {
            attack_dis = 2;
        }
        else {
            attack_dis = 3;
        }
    }
    public IEnumerator pattern_0() {
        skeletonAnimation.AnimationState.SetAnimation(0, "walk", true);
        shot_attack_select();
        while(true) {
            if(_Dorothy.transform.localPosition.x > transform.localPosition.x) {
                HorizontalMotion = 1;
            }
            else {
                HorizontalMotion = -1;
            }
            // Example: with a starting scale of 0.5 and Dorothy to the right, HorizontalMotion is
            // 1 and localScale x becomes -0.5; to the left it becomes 0.5.
            transform.localScale = new Vector3(-HorizontalMotion * scale, scale, 1);
            // The coroutine ends here, so walking resumes only when the attack animation fires
            // event_end.
            if(Mathf.Abs(_Dorothy.transform.localPosition.x - transform.localPosition.x) < attack_dis) {
                MoveSpeed = 0;
                skeletonAnimation.AnimationState.SetAnimation(0, attack_name, false);
                break;
            }
            yield return null;
        }
    }
    public IEnumerator pattern_1() {
        yield return null;
    }
    public IEnumerator pattern_2() {
        yield return null;
    }
    public IEnumerator pattern_3() {
        yield return null;
    }
    void FixedUpdate() {
        WalkMotion();
    }
    void WalkMotion(){
        // The y velocity is forced to 0 every physics step, so this body only moves horizontally.
        Enemybody.velocity = new Vector2(HorizontalMotion * MoveSpeed, 0);
    }
    public void hit() {
        if(HP <= 0) {
        }
    }
}
