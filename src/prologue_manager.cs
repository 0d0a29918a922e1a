/*
 * Runs the prologue as a frame-counted slideshow. Each step fades out child count, and for most
 * steps also its nested image and text; step 8 saves a flag and loads the tutorial. Awake sets the
 * language and Dorothy's starting globals, and sends players who have seen the prologue to 1_main.
 * A click brings the next step forward and turns clicks off until skip_true turns them back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class prologue_manager : MonoBehaviour
{
    public GameObject _tornado;

    private BoxCollider2D box;

    public int count;
    public int i;

    void Awake()
    {
        // Language codes: English 0, Korean 1, Japanese 2; any other language falls back to 0.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                GlobalMember.Global.language = 1;
                break;
            case SystemLanguage.English:
                GlobalMember.Global.language = 0;
                break;
            case SystemLanguage.Japanese:
                GlobalMember.Global.language = 2;
                break;
            default:
                GlobalMember.Global.language = 0;
                break;
        }
        GlobalMember.Global.dorothy_next = new Vector3(-4f, -2.05f, -0.3f);
        GlobalMember.Global.camera_next = new Vector3(0, 0, -10f);
        GlobalMember.Global.dorothy_hor = 1;

        // The flag is set to 1 at count 8, so the prologue plays only once.
        if (PlayerPrefs.GetInt("prologue") == 1)
        {
            SceneManager.LoadScene("1_main");
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        box = gameObject.GetComponent<BoxCollider2D>();

        count = 0;

        StartCoroutine("prologue");
    }

    public IEnumerator prologue()
    {
        while (true)
        {
            if (count == 0)
            {
                // Setting i to 300 makes the step below fire on this same pass. Counts 0, 6 and 7
                // therefore advance without the 300-frame wait, 6 and 7 only after their pauses.
                i = 300;
            }
            else if (count == 6)
            {
                i = 300;
                yield return new WaitForSeconds(1.5f);
            }
            else if (count == 7)
            {
                i = 300;
                yield return new WaitForSeconds(3.5f);
            }
            else if (count == 8)
            {
                yield return new WaitForSeconds(2.5f);
                PlayerPrefs.SetInt("prologue", 1);
                SceneManager.LoadScene("S_tutorial");
            }

            // Otherwise a step fires once i has climbed from 0 back to 300, that is after 300
            // frames.
            if (i == 300)
            {
                if (count == 2)
                {
                    _tornado.SetActive(true);
                }
                
                
                i = 0;

                transform.GetChild(count).gameObject.GetComponent<prologue_image>().move();

                // For counts 0, 6 and 7 only the child itself fades; the others also fade its
                // first child's image and that image's first child's text.
                if (count != 0  && count != 6 && count != 7)
                {                    
                    transform.GetChild(count).GetChild(0).gameObject.GetComponent<prologue_image>().move();
                    transform.GetChild(count).GetChild(0).GetChild(0).gameObject.GetComponent<prologue_text>().move();
                }

                transform.GetChild(9).gameObject.SetActive(false);
                count++;
            }
            i++;

            yield return null;
        }
    }

    public void skip_true()
    {
        box.size = new Vector2(12.8f, 7.2f);
        transform.GetChild(9).gameObject.SetActive(true);
    }

    void OnMouseDown()
    {
        // Starting from 298, the i++ on each pass reaches 300 two passes later, so the next step
        // starts almost at once.
        i = 300 - 2;
        // A zero-size collider ignores further clicks until skip_true restores the full 12.8 by
        // 7.2 area.
        box.size = new Vector2(0, 0);
    }
}
