/*
 * A trap that falls when Dorothy passes beneath it. wave plays the Spine "animation" and disables
 * the first two children, and the animation's trap_drop event sets the Rigidbody2D gravity scale
 * to 2 so the trap drops.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class down_trap : MonoBehaviour
{
    private SkeletonAnimation skeletonAnimation;
    private Rigidbody2D rigid;
    void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        rigid = GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        skeletonAnimation.state.Event += OnEvent;
    }

    void OnEvent(TrackEntry trackEntry, Spine.Event e)
    {
        switch(e.Data.name) {
            case "trap_drop":
                rigid.gravityScale = 2;
                break;
        }
    }

    public void wave() {
        skeletonAnimation.AnimationState.SetAnimation(0, "animation", false);
        // Requires at least two children, because GetChild throws for an index that does not
        // exist.
        for(int a = 0; a < 2; a++) {
            transform.GetChild(a).gameObject.SetActive(false);
        }
    }
}
