/*
 * Sets a Spine jail animation on track 0 from a per-lever global flag, lets callers play open or
 * hurt clips, and uses the clips' own events to switch back to the matching idle.
 */
using UnityEngine;
using Spine.Unity;

public class jail : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;
    // 레버 번호.
    public int lever_num;

    private void Awake()
    {
        // Fetched in Awake so it is set before Start uses it; this replaces any Inspector value.
        skeletonAnimation = GetComponent<SkeletonAnimation>();
    }

    // Use this for initialization
    void Start()
    {
        // 포획상태일때.
        if (GlobalMember.Global.lever_bool[lever_num] == false)
        {
            // A false flag for this lever starts the jail already open.
            skeletonAnimation.AnimationState.SetAnimation(0, "open_idle", false);
        }
        // 일반적일때.
        else
        {
            skeletonAnimation.AnimationState.SetAnimation(0, "idle", false);
        }

        // Idle returns depend on the clips firing these named events.
        skeletonAnimation.state.Event += OnEvent;
    }

    private void OnEvent(Spine.TrackEntry trackEntry, Spine.Event e)
    {
        // Event names other than these two are ignored.
        switch(e.Data.name)
        {
            // 정지.
            case "hurt_end":
                skeletonAnimation.AnimationState.SetAnimation(0, "idle", false);
                break;
            case "open_end":
                skeletonAnimation.AnimationState.SetAnimation(0, "open_idle", false);
                break;
        }
    }

    public void open()
    {
        skeletonAnimation.AnimationState.SetAnimation(0, "open", false);
    }

    public void hurt()
    {
        skeletonAnimation.AnimationState.SetAnimation(0, "hurt", false);
    }
}
