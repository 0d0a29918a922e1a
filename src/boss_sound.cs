/*
 * Plays one of the _sound clips, chosen by index, through this object's AudioSource.
 */
using UnityEngine;

public class boss_sound : MonoBehaviour
{
    public AudioSource audio_s;
    public AudioClip[] _sound = new AudioClip[10];
    void Awake()
    {
        audio_s = GetComponent<AudioSource>();        
    }

    public void sound_play(int sound_num) {
        // The clip is assigned even when sound is off, so the source always holds the last
        // requested clip.
        audio_s.clip = _sound[sound_num];
        if(GlobalMember.Global.soundbool)
            audio_s.Play();
    }
}
