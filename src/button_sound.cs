/*
 * Sends this object's sound_num to button_sound_manager, either when its collider is clicked or
 * when sound_play is called directly.
 */
using UnityEngine;

public class button_sound : MonoBehaviour
{
    public GameObject button_sound_manager;

    public int sound_num;

    private void OnMouseDown() {
        button_sound_manager.GetComponent<button_sound_manager>().sound_play(sound_num);
    }

    public void sound_play() {
        button_sound_manager.GetComponent<button_sound_manager>().sound_play(sound_num);
    }
}
