/*
 * Shows one prologue line on a TextMesh, taking its font and string by the indexes set in the
 * inspector. It fades the line out when prologue_manager calls move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class prologue_text : MonoBehaviour
{
    private TextMesh text;
    private float a;

    public int font_num;
    public int text_index;

    public Font[] font = new Font[5];

    void Awake()
    {
        text = gameObject.GetComponent<TextMesh>();
        a = 1f;

        // font_num must fall inside the font array (0 to 4 at its default size) and text_index
        // inside prologue_text, or Awake throws.
        text.font = font[font_num];
        text.text = GlobalMember.Global.prologue_text[text_index];
    }

    public void move()
    {
        StartCoroutine("fade_away");
    }

    public IEnumerator fade_away()
    {
        while (true)
        {
            // This is twice the image's step, so alpha reaches 0 in about 34 frames.
            a -= 0.03f;
            text.color = new Color(1, 1, 1, a);
            if (a <= 0)
            {
                a = 0;
                text.color = new Color(1, 1, 1, a);
                if (gameObject.name == "black")
                {
                    transform.parent.parent.gameObject.GetComponent<prologue_manager>().skip_true();
                }
                break;
            }
            yield return null;
        }
    }
}
