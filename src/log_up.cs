/*
 * Replays a one-shot Spine animation named "animation" every up_time seconds, forever, from a
 * coroutine started in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class log_up : MonoBehaviour {

    
    public SkeletonAnimation skeletonAnimation;

    public float up_time;   //내려왔다가 올라가는 시간

    
    private void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();

        StartCoroutine(log_up_loop());
    }

    //내려왔다 올라갔다 반복 코루틴
    private IEnumerator log_up_loop()
    {
        while (true)
        {
            // The wait comes first, so the first play happens only after up_time has passed.
            yield return YieldInstructionCache.WaitForSeconds(up_time);
            skeletonAnimation.AnimationState.SetAnimation(0, "animation", false);   //비활성화 상태 animation 발동
        }
        
    }
}
