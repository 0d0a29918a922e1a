/*
 * A dark overlay effect that plays "animation" once at 0.8 alpha each time the object is enabled.
 * After 2 seconds it fades by 0.001 alpha per frame and deactivates itself at zero. The first
 * enable only hides it and sets its local position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class wolf_dark : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;
    bool first_bool;
    float a;

    void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        first_bool = true;
    }

    void OnEnable()
    {
        // This runs before the first-enable check, so the animation and colour are also set on the
        // pass that immediately hides the object.
        skeletonAnimation.AnimationState.SetAnimation(0, "animation", false);
        skeletonAnimation.skeleton.SetColor(new Color(1, 1, 1, 0.8f));

        if(first_bool) {
            first_bool = false;
            transform.gameObject.SetActive(false);
            transform.localPosition = new Vector3(0, 0, 0.6f);
        }
        else {
            a = 0.8f;
            StartCoroutine("dark_light");
        }
    }

    /// <summary>
    /// Starting from 0.8, the fade takes about 800 frames after the wait. Deactivating the object
    /// ends this coroutine, and the next OnEnable restarts it from 0.8.
    /// </summary>
    public IEnumerator dark_light() {
        yield return new WaitForSeconds(2);
        while(true) {
            a -= 0.001f;
            skeletonAnimation.skeleton.SetColor(new Color(1, 1, 1, a));
            if(a <= 0) {
                transform.gameObject.SetActive(false);
            }
            yield return null;
        }
    }
}
