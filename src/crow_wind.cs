/*
 * A one-shot Spine wind effect that can be reused. The first enable hides it and sets its local
 * position. Each later enable turns it to rot degrees around y and plays "animation" once. The
 * wind_end event hides it again, ready for the next activation.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using Event = Spine.Event;

public class crow_wind : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;
    bool first_bool;
    float a;
    public float rot;
    void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        first_bool = true;
    }

    void OnEnable()
    {
        // Awake sets first_bool before this first OnEnable, so the hiding branch runs exactly
        // once.
        if(first_bool) {
            first_bool = false;
            transform.gameObject.SetActive(false);
            transform.localPosition = new Vector3(0, 0, 0.1f);
        }
        else {
            transform.localRotation = Quaternion.Euler(new Vector3(0, rot, 0));
            skeletonAnimation.AnimationState.SetAnimation(0, "animation", false);
        }
    }

    void Start()
    {
        // Start runs only once the object is next enabled, because the first OnEnable deactivates
        // it. That still happens before the first frame update, so wind_end is caught on the first
        // real play.
        skeletonAnimation.state.Event += OnEvent;
    }
    void OnEvent(TrackEntry trackEntry, Event e)
    {
        switch(e.Data.name) {
            case "wind_end":
                transform.gameObject.SetActive(false);
                break;
        }
    }
}
