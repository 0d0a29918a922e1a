/*
 * Shows a reinforcement level as "+N" on its TextMesh and on a text_shadow child, or blanks both
 * when the level is 0.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class potion_buildup : MonoBehaviour {
    private TextMesh textmesh;
    /// <summary>
    /// Reused text buffer that is emptied before each write.
    /// </summary>
    public StringBuilder text = new StringBuilder(string.Empty, 4);

    void Awake()
    {
        textmesh = gameObject.GetComponent<TextMesh>();
    }

    public void init()
    {
        textmesh.text = null;
        // The shadow child is blanked only when tutorial is not 0; while tutorial is 0 it keeps
        // its last text.
        if(GlobalMember.Global.dorothyData.tutorial != 0)
        {
            transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_text(null);
        }
    }
    public void buildup_num(int num)
    {
        if (num != 0)
        {
            text.Remove(0, text.Length);
            text.Append("+");
            // "{0:D}" writes the integer in plain decimal, so 7 gives "+7".
            text.AppendFormat("{0:D}", num);
            textmesh.text = text.ToString();
            transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_text(text.ToString());
        }
        else
        {
            text.Remove(0, text.Length);
            textmesh.text = text.ToString();
            transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_text(text.ToString());
        }
    }
}
