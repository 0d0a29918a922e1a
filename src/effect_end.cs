/*
 * Pooled hit or death effect that plays its Spine "animation" once at _size times its original
 * scale and deactivates itself on the "effect_end" event. A sound plays on each real activation
 * only when GlobalMember.Global.soundbool is set. The object named "die" plays its preset clip.
 * Others use _audio[0] while Dorothy's PlayerController attack_number is below 3, and _audio[1]
 * otherwise.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class effect_end : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;
    public AudioClip[] _audio = new AudioClip[2];
    AudioSource audio_s;
    public GameObject _Dorothy;
    public float _size;
    Vector3 base_scale;
    public bool first_bool = true;

    private void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        audio_s = GetComponent<AudioSource>();
        _Dorothy = GameObject.Find("Dorothy");
        // Stored once so repeated activations multiply the original scale rather than an already
        // enlarged one.
        base_scale = this.transform.localScale;
    }

    private void OnEnable()
    {
        // The first OnEnable only switches the object off, so it starts hidden until something
        // activates it.
        if (first_bool)
        {
            first_bool = false;
            gameObject.SetActive(false);
        }
        else
        {
            transform.localScale = base_scale * _size;
            skeletonAnimation.AnimationState.SetAnimation(0, "animation", false);
            if (name == "die")
            {
                if (GlobalMember.Global.soundbool)
                {
                    audio_s.Play();
                }
            }
            else if (_Dorothy.GetComponent<PlayerController>().attack_number < 3)
            {
                audio_s.clip = _audio[0];
                if (GlobalMember.Global.soundbool)
                {
                    audio_s.Play();
                }
            }
            else
            {
                audio_s.clip = _audio[1];
                if (GlobalMember.Global.soundbool)
                {
                    audio_s.Play();
                }
            }
        }
    }

    void Start()
    {
        skeletonAnimation.state.Event += OnEvent;
    }

    void OnEvent(TrackEntry trackEntry, Spine.Event e)
    {
        switch (e.Data.name)
        {
            case "effect_end":
                gameObject.SetActive(false);
                break;
        }
    }
}
