/*
 * Lever whose state lives in GlobalMember.Global.lever_bool, where true means not yet pulled.
 * Start shows "idle" or "open_idle" from that flag. A weapon hit clears the flag, plays "open" and
 * calls open on the jail component of the parent's second child.
 */
using UnityEngine;
using Spine.Unity;

public class lever : MonoBehaviour {
    private AudioSource audio_s;
    public SkeletonAnimation skeletonAnimation; //스파인 애니메이션
    public int lever_num; //어떤 레버인지

    private void Awake()
    {
        audio_s = GetComponent<AudioSource>();
        skeletonAnimation = GetComponent<SkeletonAnimation>();
    }

    private void Start()
    {
        if (GlobalMember.Global.lever_bool[lever_num])
        {
            //열리지 않은 상태 idle상태의 레버
            skeletonAnimation.AnimationState.SetAnimation(0, "idle", false);
        } else
        {
            skeletonAnimation.AnimationState.SetAnimation(0, "open_idle", false);
        }
    }

    //플레이어의 무기와 충돌하면 레버를 open상태로 바꾸고 jail의 open 함수 실행
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (GlobalMember.Global.lever_bool[lever_num] && other.name == "Weapon_hitbox")
        {
            // Clearing the flag first makes later hits fail the check above, so the jail is opened
            // only once.
            GlobalMember.Global.lever_bool[lever_num] = false;
            if (GlobalMember.Global.soundbool)
            {
                audio_s.Play();
            }
            skeletonAnimation.AnimationState.SetAnimation(0, "open", false);
            transform.parent.GetChild(1).GetComponent<jail>().open();
        }
    }
}
