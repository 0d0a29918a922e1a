/*
 * One pooled castle-light effect. Its first OnEnable only switches it off, so it starts hidden.
 * Each later activation places it near the camera with random alpha, playback speed and scale,
 * then plays animation "1" once. Its "event_end" Spine event deactivates it again, making it
 * available for map_effect_manager's spawn loop, which activates only inactive children.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class castle_light_effect : map_effect_manager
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
            effect_setting(-40, 40, 60, 120);
    }

    public override void effect_setting(int min_y, int max_y, int min_scale, int max_scale)
    {
        base.effect_setting(min_y, max_y, min_scale, max_scale);
        // Alpha lands in 0.40–0.99 because the int maximum is exclusive; timeScale below lands in
        // 0.7–1.4.
        float a = Random.RandomRange(40, 100) * 0.01f;
        skeletonAnimation.skeleton.SetColor(new Color(1, 1, 1, a));
        float b = Random.Range(7, 15) * 0.1f;
        skeletonAnimation.timeScale = b;
        skeletonAnimation.AnimationState.SetAnimation(0, "1", false);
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
