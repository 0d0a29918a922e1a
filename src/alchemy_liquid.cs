/*
 * A pooled liquid splash played with a Spine animation. After the first activation, each one
 * randomizes its size and plays the animation once with a sound, and the event_end event switches
 * the object off again.
 */
using Spine.Unity;
using Spine;
using Spine.Unity.Examples;
using UnityEngine;

public class alchemy_liquid : MonoBehaviour {

	SkeletonAnimation skeletonAnimation;
	AudioSource audio_s;

	private bool first_bool = true;

	// Use this for initialization
	void Awake () {
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		audio_s = GetComponent<AudioSource>();
	}

	void OnEnable () {
		// The first enable only hides the object, so it starts out idle.
		if (first_bool) {
			first_bool = false;
			gameObject.SetActive(false);
		}else{
			// Gives a uniform scale from 0.5 to 1.99.
			float size = Random.Range (50, 200) * 0.01f;
			transform.localScale = new Vector3 (size, size, 1f);
			skeletonAnimation.AnimationState.SetAnimation (0, "animation", false);
			audio_s.Play ();
		}
	}

	void Start() {
		skeletonAnimation.state.Event += OnEvent;
	}

	void OnEvent (TrackEntry trackEntry, Spine.Event e) {
		switch (e.Data.name) {
		case "event_end":
			gameObject.SetActive(false);
			break;
		}
	}
}
