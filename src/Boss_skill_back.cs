/*
 * A Spine background effect for boss skills that replays its "animation" track every time the
 * object is enabled. The first enable hides the object again and places it by name at fixed local
 * offsets.
 */
using UnityEngine;
using Spine.Unity;

public class Boss_skill_back : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;
    bool first_bool;
    float a;

    void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        first_bool = true;
    }

    /// <summary>
    /// Awake sets first_bool before the first OnEnable, so the hiding branch runs exactly once and
    /// the effect shows only on later activations. "4_meteo_boom" plays once at 0.8 alpha, and
    /// every other name loops.
    /// </summary>
    void OnEnable()
    {
        if(name == "4_meteo_boom") {
            skeletonAnimation.AnimationState.SetAnimation(0, "animation", false);
            skeletonAnimation.skeleton.SetColor(new Color(1, 1, 1, 0.8f));
        }
        else {
            skeletonAnimation.AnimationState.SetAnimation(0, "animation", true);
        }

        if(first_bool) {
            first_bool = false;
            transform.gameObject.SetActive(false);
            if(name == "4_meteo_boom") {
                transform.localPosition = new Vector3(0, 0, 0.3f); 
            }
            else if(name == "3_meteo_back") {
                transform.localPosition = new Vector3(0, -1.3f, 0.4f); 
            }
            else {
                transform.localPosition = new Vector3(0, 0, 0.4f);
            }
        }
        else {
            
        }
    }
}
