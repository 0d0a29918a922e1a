/*
 * Fades a sprite out after move is called. When the fade ends on an object named black or
 * black_start, it tells the prologue_manager above it that the prologue may be skipped again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class prologue_image : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    private float a;

    void Awake()
    {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        a = 1f;
    }

    public void move() 
    {
        StartCoroutine("fade_away");
    }

    public IEnumerator fade_away() 
    {
        while (true)
        {
            // At 0.015 per frame, alpha goes from 1 to 0 in about 67 frames.
            a -= 0.015f;
            spriteRenderer.color = new Color(1,1,1,a);
            if (a <= 0)
            {
                a = 0;
                spriteRenderer.color = new Color(1, 1, 1, a);
                if (gameObject.name == "black")
                {
                    // black sits two levels below the manager and black_start directly under it,
                    // hence the different parent walks.
                    transform.parent.parent.gameObject.GetComponent<prologue_manager>().skip_true();
                }
                else if (gameObject.name == "black_start")
                {
                    transform.parent.gameObject.GetComponent<prologue_manager>().skip_true();
                }
                break;
            }
            yield return null;
        }
    }
}
