using System.Collections;
using UnityEngine;

/// <summary>
/// Screen wave: shakes this object's local position with a fading sine for the given number of
/// frames, then puts it back.
/// </summary>
public class Waver : MonoBehaviour
{
    const float power = 0.3f;

    public void wave(int frame)
    {
        StartCoroutine(wave_move(frame));
    }

    IEnumerator wave_move(int frame)
    {
        Vector3 pos = transform.localPosition;
        for (int i = 0; i < frame; i++)
        {
            float y = Mathf.Sin(i * 0.8f) * power * (frame - i) / frame;
            transform.localPosition = new Vector3(pos.x, pos.y + y, pos.z);
            yield return null;
        }
        transform.localPosition = pos;
    }
}
