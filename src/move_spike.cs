/*
 * Spike trap that plays its "spike" animation once, the first time the object named Dorothy enters
 * its trigger; spike_bool blocks every later entry.
 */
using UnityEngine;
using Spine.Unity;

public class move_spike : MonoBehaviour {

    public SkeletonAnimation skeletonAnimation;

    private bool spike_bool;

    private void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();

        spike_bool = true;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (spike_bool && other.name == "Dorothy")
        {
            skeletonAnimation.AnimationState.SetAnimation(0, "spike", false);
            spike_bool = false;
        }
    }
}
