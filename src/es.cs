/*
 * Plays the object's AudioSource when the object is clicked, unless Global.soundbool is false.
 */
using UnityEngine;

public class es : MonoBehaviour
{
    AudioSource audiosource;
    private void Awake()
    {
        audiosource = this.gameObject.GetComponent<AudioSource>();
    }

    private void OnMouseDown()
    {
        if (GlobalMember.Global.soundbool)
        {
            audiosource.Play();
        }
    }

   
}
