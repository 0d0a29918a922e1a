/*
 * Shows a boss name from GlobalMember.Global.boss_name on this object's TextMesh and passes the
 * same string to the text_shadow on its first child, so both display it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss_room_name : MonoBehaviour
{
    TextMesh textmesh;
    string text;
    // Start is called before the first frame update
    void Start()
    {
        textmesh = GetComponent<TextMesh>();
        StartCoroutine("gogo");
    }

    /// <summary>
    /// Reads the stage number after a 0.01 second wait. Stages below 5 use index stage_num - 1 and
    /// later stages use stage_num - 2; for example, stage 3 reads entry 2 and stage 6 reads entry
    /// 4.
    /// </summary>
    public IEnumerator gogo() {
        yield return YieldInstructionCache.WaitForSeconds(0.01f);
        if (GlobalMember.Global.stage_num < 5) {
            text = GlobalMember.Global.boss_name[GlobalMember.Global.stage_num - 1];
            textmesh.text = text;
            transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_text(text);
        }
        else {
            text = GlobalMember.Global.boss_name[GlobalMember.Global.stage_num - 2];
            textmesh.text = text;
            transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_text(text);
        }
    }
}
