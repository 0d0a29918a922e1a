/*
 * Shows a floating "stat + amount" text after a training purchase. The text drifts upward while
 * fading, then deactivates itself. The stat names are read from the global etc_text table at
 * Awake.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class training_result : MonoBehaviour
{

    TextMesh textmesh;
    float a, y;
    StringBuilder text = new StringBuilder(20);

    string[] status_name = new string[5];


    private void Awake()
    {
        textmesh = GetComponent<TextMesh>();

        // Slots 0 to 4 take etc_text entries 82 and 84 to 87. A Dex purchase (num 1) shows both
        // slot 1 and slot 2, one per line.
        status_name[0] = GlobalMember.Global.etc_text[82];
        status_name[1] = GlobalMember.Global.etc_text[84];
        status_name[2] = GlobalMember.Global.etc_text[85];
        status_name[3] = GlobalMember.Global.etc_text[86];
        status_name[4] = GlobalMember.Global.etc_text[87];
    }

    public void trans_result(int num)
    {
        text.Remove(0, text.Length);

        switch (num)
        {
            case 0:
                text.Append(status_name[0]);
                text.Append(" + 1");
                break;

            case 1:
                text.Append(status_name[1]);
                text.Append(" + 0.01\n");
                text.Append(status_name[2]);
                text.Append(" + 0.01");
                break;

            case 2:
                text.Append(status_name[3]);
                text.Append(" + 3");
                break;

            case 3:
                text.Append(status_name[4]);
                text.Append(" + 1");
                break;
        }

        textmesh.text = text.ToString();

        a = 1;
        // The start height follows the stat's row: num 0 starts at 0.85, 1 at 0, 2 at -0.85 and 3
        // at -1.7.
        y = (num-1) * -0.85f;

        StopCoroutine("textmove");
        StartCoroutine("textmove");
    }

    /// <summary>
    /// Each frame moves the text up 0.02 and lowers alpha by 0.02. Starting from a = 1, it lasts
    /// about 50 frames and rises about 1 unit before hiding itself.
    /// </summary>
    public IEnumerator textmove()
    {
        while (true)
        {
            y += 0.02f;
            a -= 0.02f;

            if(a < 0)
            {
                gameObject.SetActive(false);
                break;
            }

            textmesh.color = new Color(1, 1, 1, a);
            transform.localPosition = new Vector3(2.8f, y, -0.03f);

            yield return null;
        }
    }
}
