/*
 * Cycles an arrow trap: move slides the arrow left from its starting x, and once it has gone past
 * dis it is shown back at the start until fm exceeds frame. init then resets the counter and
 * starts over. guard sends the arrow back to the start and waits a full frame-length cycle before
 * resuming; delay and move share fm, so only one should run at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class arrow_trap : MonoBehaviour
{
    private AudioSource audio_s;
    private float x, tempx;
    private float y;
    public float dis, frame;
    float fm;

    void Awake()
    {
        audio_s = GetComponent<AudioSource>();
        x = transform.localPosition.x;
        y = transform.localPosition.y;
        tempx = x;
        fm = 0;
        StartCoroutine("move");
    }

    /// <summary>
    /// fm and x must both be reset before move restarts; otherwise the cycle would end at once or
    /// resume from the old position.
    /// </summary>
    void init() {
        x = tempx;
        fm = 0;
        StopCoroutine("move");
        StartCoroutine("move");
    }

    /// <summary>
    /// Stops move and any earlier delay before starting a new one, so repeated guards restart the
    /// wait from zero.
    /// </summary>
    public void guard() {
        transform.localPosition = new Vector3(tempx, y, 0.11f);
        fm = 0;
        StopCoroutine("move");
        StopCoroutine("delay");
        StartCoroutine("delay");
    }
    public IEnumerator delay() {
        while(true) {
            // With frame 60 the loop exits when fm reaches 61, after 60 yielded frames.
            fm++;
            if(fm > frame) {
                break;
            }
            yield return null;
        }
        init();
    }

    public IEnumerator move() {
        // The sound plays once, at the start of each cycle, and only when soundbool is on.
        if(GlobalMember.Global.soundbool) {
            audio_s.Play();
        }
        while(true) {
            fm++;
            // Steps of 0.15 continue while the travelled distance is at most dis, so the arrow can
            // overshoot dis by up to 0.15 before it snaps back.
            if(Mathf.Abs(x - tempx) <= dis) {
                x -= 0.15f;
                transform.localPosition = new Vector3(x, y, 0.11f);
            }
            else {
                transform.localPosition = new Vector3(tempx, y, 0.11f);
            }
            if(fm > frame) {
                break;
            }
            yield return null;
        }
        init();
    }
}
