/*
 * One pooled leaf effect that uses the same life cycle as the other map effects. Its first
 * OnEnable only hides it; later activations place it with random alpha, playback speed and scale
 * and play animation "1" once. Its "event_end" event deactivates it for reuse.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class leaf_effect : map_effect_manager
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
            effect_setting(20, 50, 100, 150);
    }

    public override void effect_setting(int min_y, int max_y, int min_scale, int max_scale)
    {
        base.effect_setting(min_y, max_y, min_scale, max_scale);
        // Alpha 0.40–0.79 and timeScale 0.4–0.9.
        float a = Random.RandomRange(40, 80) * 0.01f;
        skeletonAnimation.skeleton.SetColor(new Color(1, 1, 1, a));
        float b = Random.Range(4, 10) * 0.1f;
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
