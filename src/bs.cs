/*
 * Sets this object's AudioSource to full volume or silence from GlobalMember.Global.soundbool,
 * once in Awake; later changes to the flag do not reach it.
 */
using UnityEngine;

public class bs : MonoBehaviour
{
    AudioSource audiosource;
    bool bsbool, oldbsbool;


    private void Awake() {
        audiosource = gameObject.GetComponent<AudioSource>();
        if(GlobalMember.Global.soundbool) {
            audiosource.volume = 1f;
        }
        else {
            audiosource.volume = 0f;
        }
    }
}
