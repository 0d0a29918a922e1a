/*
 * Plays the attached AudioSource each time this object is enabled.
 */
using UnityEngine;

public class prologue_tornado : MonoBehaviour
{
    AudioSource audio;

    private void Awake()
    {
        audio = GetComponent<AudioSource>();
    }

    private void OnEnable()
    {
        audio.Play();
    }
}
