/*
 * Lets other code set a TextMesh's string and switch its anchor: 0 centres it, and any other
 * number anchors it middle-right.
 */
using UnityEngine;

public class text_shadow : MonoBehaviour
{
    private TextMesh textmesh;

    void Awake()
    {
        textmesh = GetComponent<TextMesh>();
    }

    public void trans_text(string text)
    {
        textmesh.text = text;
    }

    public void trans_Anchor(int num)
    {
        if(num == 0)
        {
            textmesh.anchor = TextAnchor.MiddleCenter;
        }
        else
        {
            textmesh.anchor = TextAnchor.MiddleRight;
        }
    }
}
