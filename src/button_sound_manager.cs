/*
 * Plays one of the button_clip sounds by index through a single AudioSource, so a new request
 * replaces a clip still playing. Nothing happens at all while soundbool is off.
 */
using UnityEngine;

public class button_sound_manager : MonoBehaviour
{
    AudioSource audiosource;
    public AudioClip[] button_clip = new AudioClip[5];
    void Awake()
    {
        audiosource = gameObject.GetComponent<AudioSource>();
    }

    public void sound_play(int sound_num) {
        if(GlobalMember.Global.soundbool) {
            audiosource.clip = button_clip[sound_num];
            audiosource.Play();
        }
    }
}
