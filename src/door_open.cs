/*
 * A locked door that opens when Dorothy walks into it while holding the right key. A door named
 * "door" uses the normal key and the open_door_num counter; any other name uses the boss key and
 * boss_door_bool. Opening consumes the key through key_manager, records progress in
 * GlobalMember.Global, and plays "open" with a sound. event_end then deactivates the door. Awake
 * hides doors already recorded as open when the scene loads.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class door_open : MonoBehaviour
{
    private AudioSource audio_s;
    public SkeletonAnimation skeletonAnimation;
    public GameObject _key_manager;
    public int door_num;

    void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        audio_s = GetComponent<AudioSource>();
        // Looked up by object name, replacing any inspector value, so the scene needs an object
        // called "key_manager".
        _key_manager = GameObject.Find("key_manager");
        if(name == "door") {
            // Every normal door whose door_num is at most open_door_num starts hidden; for
            // example, with open_door_num 2, doors 1 and 2 are gone and door 3 remains.
            if(GlobalMember.Global.open_door_num >= door_num) {
                gameObject.SetActive(false);
            }
        }
        else {
            if(GlobalMember.Global.boss_door_bool) {
                gameObject.SetActive(false);
            }
        }
    }

    void Start()
    {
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

    void OnCollisionEnter2D(Collision2D other) {
        if(other.transform.name == "Dorothy") {
            if(name == "door") {
                // The key flag is cleared first, so another contact during the open animation
                // finds no key and does nothing.
                if(GlobalMember.Global.key) {
                    GlobalMember.Global.key = false;
                    _key_manager.GetComponent<key_manager>().key_use();
                    GlobalMember.Global.open_door_num += 1;
                    skeletonAnimation.AnimationState.SetAnimation(0, "open", false);
                    sound_play();
                }
            }
            else {
                // There is only one boss flag: once boss_door_bool is set, every door not named
                // "door" is hidden on later loads.
                if(GlobalMember.Global.boss_key) {
                    GlobalMember.Global.boss_key = false;
                    _key_manager.GetComponent<key_manager>().boss_key_use();
                    GlobalMember.Global.boss_door_bool = true;
                    skeletonAnimation.AnimationState.SetAnimation(0, "open", false);
                    sound_play();
                }
            }
        }
    }
    void sound_play() {
        if(GlobalMember.Global.soundbool) {
            audio_s.Play();
        }
    }
}
