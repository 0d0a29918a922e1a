/*
 * Fades its sprite from full alpha to 0.3 after every enable but the first, then resets the linked
 * bar, probability and soul objects and hides itself. The first OnEnable only deactivates the
 * object. When the parent's alchemy_num is 0, once_init also shows _black and swaps the parent's
 * children 1 and 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class alchemy_black_button : MonoBehaviour
{
    public GameObject _bar_select, _bar_black, _plus_probability, _bar_perfect,_probability,_soul_manager,_black;
    SpriteRenderer spriteRenderer;
    float a;
    bool first_bool = true;
    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void OnEnable()
    {
        if (first_bool)
        {
            first_bool = false;
            gameObject.SetActive(false);
        }
        else
        {
            a = 1f;
            StartCoroutine("black_out");
        }
    }

    IEnumerator black_out()
    {
        while (true)
        {
            // At 0.006 per frame, the fade from 1 to 0.3 takes about 117 frames before once_init
            // runs.
            a -= 0.006f;
            spriteRenderer.color = new Color(1, 1, 1, a);
            if (a <= 0.3f)
            {
                a = 0.3f;
                spriteRenderer.color = new Color(1, 1, 1, a);
                break;
            }
            yield return null;
        }
        once_init();
        gameObject.SetActive(false);
    }

    public void once_init()
    {
        // plus_probability is read before the init call on the same object below, so trans
        // receives the value held before that reset.
        float num = _plus_probability.GetComponent<alchemy_plus_probability>().plus_probability;
        _probability.GetComponent<alchemy_probability>().trans(num);
        _bar_select.GetComponent<alchemy_bar_select>().init();
        _bar_black.GetComponent<alchemy_bar_black>().init();
        _plus_probability.GetComponent<alchemy_plus_probability>().init();
        _bar_perfect.GetComponent<alchemy_bar_perfect>().init();
        _soul_manager.GetComponent<alchemy_soul_manager>().init();
        if (transform.parent.gameObject.GetComponent<alchemy_play>().alchemy_num == 0)
        {
            _black.SetActive(true);
            transform.parent.transform.GetChild(1).gameObject.SetActive(false);
            transform.parent.transform.GetChild(2).gameObject.SetActive(true);
        }
    }
}
