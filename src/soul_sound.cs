/*
 * Plays this object's AudioSource only when global sound is enabled; soul_effect calls it when a
 * soul is disabled.
 */
using UnityEngine;

public class soul_sound : MonoBehaviour
{
    AudioSource audio_s;

    private void Awake()
    {
        audio_s = GetComponent<AudioSource>();
    }

    public void audio_play()
    {
        if (GlobalMember.Global.soundbool)
        {
            audio_s.Play();
        }
    }
}
