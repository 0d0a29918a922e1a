using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fades the sprite's alpha by 0.015 per frame: upward from 0 with black_in until it passes 0.7, or
/// downward from its current value with black_out until it drops below 0.
/// </summary>
public class main_black : MonoBehaviour {

    private SpriteRenderer spriteRenderer;
    private float a;
    private int flag;

    void Start () {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
	}

    public void black_in()
    {
        a = 0;
        flag = 1;
        StartCoroutine("black_move");
    }

    public void black_out()
    {
        flag = -1;
        StartCoroutine("black_move");
    }

    public IEnumerator black_move()
    {
        while (true)
        {
            // flag is +1 or -1 and sets the direction; starting from 0, black_in needs 47 frames
            // to pass 0.7 (0.015 × 47 = 0.705).
            a += 0.015f * flag;
            spriteRenderer.color = new Color(1f, 1f, 1f, a);
            if (a > 0.7f)
            {
                break;
            }
            if (a < 0)
            {
                break;
            }
            yield return null;
        }
    }
}
