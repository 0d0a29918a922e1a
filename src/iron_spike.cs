using UnityEngine;
using Spine.Unity;

/// <summary>
/// Spike trap fired by its child collider iron_spike_col.
/// </summary>
public class iron_spike : MonoBehaviour {
    private SkeletonAnimation skeletonAnimation;    //스파인 애니메이션
    private AudioSource audio_s;
    // Use this for initialization
    private void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();

        audio_s = GetComponent<AudioSource>();
    }

    void Start()
    {
        //스파인 이벤트 함수
        skeletonAnimation.state.Event += OnEvent;
    }

    //스파인 이벤트 함수
    private void OnEvent(Spine.TrackEntry trackEntry, Spine.Event e)
    {
        switch (e.Data.name)
        {
            // After the shot finishes, the trap stays in "idle_end" and never returns to "idle".
            case "shot_end":
                skeletonAnimation.AnimationState.SetAnimation(0, "idle_end", false);
                break;
        }
    }

    //iron_spike_col에서 플레이어와 충돌시 shot 함수 호출 shot함수는 애니메이션 조절 ,chop_center를 오브젝트 off
    public void shot()
    {
        if (GlobalMember.Global.soundbool)
        {
            audio_s.Play();
        }

        skeletonAnimation.AnimationState.SetAnimation(0, "shot", false);
        // Disables the first child so the trigger cannot fire again.
        transform.GetChild(0).gameObject.SetActive(false);
    }
}
