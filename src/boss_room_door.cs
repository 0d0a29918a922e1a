/*
 * A boss room door that plays its Spine "open" animation and a sound when open is called. It
 * deactivates itself when the animation fires event_end.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class boss_room_door : MonoBehaviour
{
    private AudioSource audio_s;
    public SkeletonAnimation skeletonAnimation;
    public int door_num;


    private void Awake() {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        audio_s = GetComponent<AudioSource>();

    }

    void Start()
    {
        // Handled by name; events other than event_end are ignored.
        skeletonAnimation.state.Event += OnEvent;
    }
    void OnEvent(TrackEntry trackEntry, Spine.Event e)
    {
        switch(e.Data.name) {
            case "event_end":
                gameObject.SetActive(false);
                break;
        }
    }

    public void open() {
        skeletonAnimation.AnimationState.SetAnimation(0, "open", false);
        sound_play();
    }
    /// <summary>
    /// The sound obeys the global soundbool, but the animation plays either way.
    /// </summary>
    void sound_play() {
        if(GlobalMember.Global.soundbool) {
            audio_s.Play();
        }
    }
}
