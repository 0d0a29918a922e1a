/*
 * Tilts the object about z between 45 and 120 degrees. down starts an accelerating per-frame turn
 * toward 120, and up starts a steady 2-degree-per-frame return to 45. Each call stops the other
 * coroutine so only one drives the shared angle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class alchemy_beaker : MonoBehaviour
{
    float angle;
    float speed;
    float acc = 0.05f;
    private void Awake()
    {
        init();
    }

    public void init()
    {
        angle = 45;
        speed = 0.5f;
        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }

    public void down()
    {
        speed = 0.5f;
        StopCoroutine("up_move");
        StopCoroutine("down_move");
        StartCoroutine("down_move");
    }

    public void up()
    {
        StopCoroutine("up_move");
        StartCoroutine("up_move");
        StopCoroutine("down_move");
    }

    IEnumerator down_move()
    {
        while (true)
        {
            // speed rises before it is added, so the first frame turns 0.55 degrees and the fourth
            // turns 0.7. down resets speed to 0.5 on each call, while up leaves it as it was.
            speed += acc;
            angle += speed;

            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
            if (angle >= 120)
            {
                angle = 120;
                transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
                break;
            }

            yield return null;
        }
    }
    IEnumerator up_move()
    {
        while (true)
        {
            angle -= 2;
            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
            if (angle <= 45)
            {
                angle = 45;
                transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
                break;
            }
            yield return null;
        }
    }

}
