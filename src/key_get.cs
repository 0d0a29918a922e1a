/*
 * Collectible key that is an ordinary key when the object is named "key" and the boss key under
 * any other name. Awake hides it if the saved state shows it already collected. Touching it as
 * Dorothy updates GlobalMember, notifies key_manager and plays "get", and the animation's
 * event_end deactivates the object.
 */
using UnityEngine;
using Spine.Unity;
public class key_get : MonoBehaviour {
    private AudioSource audio_s;
    public SkeletonAnimation skeletonAnimation; //스파인 애니메이션
    public GameObject _key_manager;             //키 보유량 오브젝트
    public int key_num;               //key 번호 (문과 대응)
    // Use this for initialization
    private void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        audio_s = GetComponent<AudioSource>();

        _key_manager = GameObject.Find("key_manager");

        // Ordinary keys are counted in order. Example: key_num 2 is hidden when the saved count is
        // 2 or more and shown at 1; collecting it at count 1 raises the count to 2.
        if (this.name == "key")
        {
            if (GlobalMember.Global.key_num >= key_num)
            {
                this.gameObject.SetActive(false);
            }
        }
        else
        {
            if (GlobalMember.Global.boss_key_bool)
            {
                this.gameObject.SetActive(false);
            }
        }
    }

    void Start()
    {
        skeletonAnimation.state.Event += OnEvent;
    }

    //스파인 이벤트 함수
    private void OnEvent(Spine.TrackEntry trackEntry, Spine.Event e)
    {
        switch (e.Data.name)
        {
            case "event_end":   //애니메이션 끝났을때
                this.gameObject.SetActive(false);
                break;
        }
    }

    //열쇠와 플레이어 충돌시 key_manager에 const int 값 증가
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Dorothy")
        {
            if(this.name == "key")
            {
                // Pickup only happens while Global.key is false; because it is set true here, a
                // second ordinary key touched while one is held stays in place.
                if (!GlobalMember.Global.key)
                {
                    GlobalMember.Global.key = true;

                    _key_manager.GetComponent<key_manager>().key_get();  //key_manager의 함수 실행
                    GlobalMember.Global.key_num++;
                    skeletonAnimation.AnimationState.SetAnimation(0, "get", false);
                    sound_play();
                }
            }
            else
            {
                if (!GlobalMember.Global.boss_key_bool)
                {
                    GlobalMember.Global.boss_key = true;
                    GlobalMember.Global.boss_key_bool = true;

                    _key_manager.GetComponent<key_manager>().boss_key_get();  //key_manager의 함수 실행
                    skeletonAnimation.AnimationState.SetAnimation(0, "get", false);
                    sound_play();
                }
            }
        }
    }

    private void sound_play()
    {
        if (GlobalMember.Global.soundbool)
        {
            audio_s.Play();
        }
    }
}
