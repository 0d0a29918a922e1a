/*
 * Single-use healing spring. The first time the object named Dorothy enters its trigger, it
 * refills potions through the potion_num object, calls PlayerController.hp_spring and plays the
 * "drink" animation. That animation's sound event plays the sound when sound is enabled.
 */
using UnityEngine;
using Spine.Unity;

public class hp_spring : MonoBehaviour {
    private SkeletonAnimation skeletonAnimation;    //스파인 애니메이션
    private AudioSource audio_s;
    public GameObject _potion_num;  //포션의 개수 
    /// <summary>
    /// Cleared on first use and never set again here, so each spring instance works once.
    /// </summary>
    private bool drink_bool = true;

    private void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();

        audio_s = GetComponent<AudioSource>();
    }

    void Start()
    {
        // Looked up by name in Start, replacing any object assigned in the inspector.
        _potion_num = GameObject.Find("potion_num");
        skeletonAnimation.state.Event += OnEvent;
    }

    //스파인 이벤트 함수
    private void OnEvent(Spine.TrackEntry trackEntry, Spine.Event e)
    {
        switch (e.Data.name)
        {
            case "sound_hp_spring_drink":
                if (GlobalMember.Global.soundbool)
                {
                    audio_s.Play();
                }
                break;
        }
    }

    //체력의 샘에 닿으면 발동
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Dorothy" && drink_bool)
        {
            _potion_num.GetComponent<potion_num>().potion_charge();     //포션 개수 회복
            other.gameObject.GetComponent<PlayerController>().hp_spring();  //hp_spring함수 발동
            skeletonAnimation.AnimationState.SetAnimation(0, "drink", false);   //플레이어 마신 후의 애니메이션
            drink_bool = false;
        }
    }
}
