/*
 * A platform that breaks after Dorothy lands on it and later comes back. A contact from above
 * starts broken, which plays "broken" after 0.5 seconds. The animation's sound_block_broken event
 * shrinks the collider to zero so she falls through. event_end starts revival, which waits 3
 * seconds, resets the skeleton to a transparent "idle", and starts revival_a. revival_a fades the
 * block in, restores the collider and re-arms broken_bool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;

public class broken_block : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;
    private BoxCollider2D box;
    bool broken_bool;
    public float a;
    Skeleton skeleton;
    void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        box = GetComponent<BoxCollider2D>();
        broken_bool = false;
        a = 1;
    }

    void Start()
    {
        skeleton = GetComponent<SkeletonAnimation>().skeleton;
        skeletonAnimation.state.Event += OnEvent;
    }

    void OnEvent(TrackEntry trackEntry, Spine.Event e)
    {
        switch(e.Data.name) {
            case "sound_block_broken":
                box.size = new Vector2(0f, 0f);
                break;
            case "event_end":
                StartCoroutine("revival");
                break;
        }
    }

    void OnCollisionEnter2D(Collision2D other) {
        // Compares local y positions, so only a colliding object sitting higher than the block
        // triggers it. broken_bool blocks further triggers until revival_a finishes.
        if(other.transform.localPosition.y > transform.localPosition.y) {
            if(other.transform.name == "Dorothy") {
                if(!broken_bool) {
                    broken_bool = true;
                    StartCoroutine("broken");
                }
            }
        }
    }

    public IEnumerator broken() {
        yield return YieldInstructionCache.WaitForSeconds(0.5f);
        skeletonAnimation.timeScale = 1.2f;
        skeletonAnimation.AnimationState.SetAnimation(0, "broken", false);
    }
    public IEnumerator revival() {
        yield return YieldInstructionCache.WaitForSeconds(3f);
        // Alpha starts from 0 here so that revival_a can fade it in from fully transparent.
        a = 0;
        skeleton.a = a;
        skeletonAnimation.timeScale = 1.2f;
        skeletonAnimation.AnimationState.SetAnimation(0, "idle", false);
        StartCoroutine("revival_a");
    }
    /// <summary>
    /// Adds 0.01 alpha per frame while Time.timeScale is not 0, so the fade takes about 100
    /// unpaused frames and freezes while the game is paused. At the end, alpha is set to exactly 1
    /// and the collider is restored to 1.6 by 0.4.
    /// </summary>
    public IEnumerator revival_a() {
        while(true) {
            if(Time.timeScale != 0) {
                a += 0.01f;
                skeleton.a = a;
                if(a >= 1) {
                    skeleton.a = 1;
                    box.size = new Vector2(1.6f, 0.4f);
                    broken_bool = false;
                    break;
                }
            }
            yield return null;
        }
    }
}
