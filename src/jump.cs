/*
 * Spring pad that launches anything entering its trigger on layer 8 or 12 by calling
 * PlayerController.jumping. It then plays its one-shot "jump" animation and sound, and the
 * event_end event returns it to the looping idle.
 */
using UnityEngine;
using Spine.Unity;

public class jump : MonoBehaviour {
    public SkeletonAnimation skeletonAnimation;    //스파인 애니메이션
    private AudioSource audio_s;
    private void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();

        audio_s = GetComponent<AudioSource>();
    }

    void Start()
    {
        skeletonAnimation.state.Event += OnEvent;
    }

    //점프 애니메이션 실행
    private void ani()
    {
        skeletonAnimation.AnimationState.SetAnimation(0, "jump", false);
    }

    //스파인 이벤트 함수
    private void OnEvent(Spine.TrackEntry trackEntry, Spine.Event e)
    {
        switch (e.Data.name)
        {
            case "event_end":   //애니메이션이 다 끝났을때
                skeletonAnimation.AnimationState.SetAnimation(0, "idle", true);
                break;
        }
    }

    //플레이어와 충돌시
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Objects on both layers need a PlayerController, since the GetComponent result is used
        // without a check.
        if (other.gameObject.layer == 8 || other.gameObject.layer == 12)
        {
            other.gameObject.GetComponent<PlayerController>().jumping();    
            ani();
            if (GlobalMember.Global.soundbool)
            {
                audio_s.Play();
            }
        }
    }
}
