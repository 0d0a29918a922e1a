/*
 * One pooled light effect. Its first OnEnable only hides it; later activations place it near the
 * camera with random alpha, playback speed and scale. It then plays animation "1" or "2" once,
 * chosen with equal odds, and deactivates on "event_end".
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class light_effect : map_effect_manager
{
    public SkeletonAnimation skeletonAnimation;
    public bool first_bool = true;

    private void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        _Main_camera = GameObject.Find("Main Camera");
    }

    private void OnEnable()
    {
        if (first_bool)
        {
            first_bool = false;
            gameObject.SetActive(false);
        }
        else
            effect_setting(-36, 0, 60, 120);
    }

    public override void effect_setting(int min_y, int max_y, int min_scale, int max_scale)
    {
        base.effect_setting(min_y, max_y, min_scale, max_scale);
        float a = Random.RandomRange(40, 100) * 0.01f;
        skeletonAnimation.skeleton.SetColor(new Color(1, 1, 1, a));
        float b = Random.Range(7, 15) * 0.1f;
        skeletonAnimation.timeScale = b;
        // Range(0, 2) yields 0 or 1 because the int maximum is exclusive.
        int c = Random.Range(0, 2);
        if(c == 0)
            skeletonAnimation.AnimationState.SetAnimation(0, "1", false);
        else
            skeletonAnimation.AnimationState.SetAnimation(0, "2", false);
    }

    void Start()
    {
        skeletonAnimation.state.Event += OnEvent;
    }

    void OnEvent(TrackEntry trackEntry, Spine.Event e)
    {
        switch (e.Data.name)
        {
            case "event_end":
                gameObject.SetActive(false);
                break;
        }
    }
}
