/*
 * Sets its TextMesh to etc_text[text_index]. Awake caches the component before Start reads the
 * string.
 */
using UnityEngine;

public class Etc_Text : MonoBehaviour
{
    public int text_index;
    TextMesh textmesh;
    public int font_num;
    public Font[] font = new Font[3];
    void Awake()
    {
        textmesh = GetComponent<TextMesh>();
      
    }
    void Start()
    {
        textmesh.text = GlobalMember.Global.etc_text[text_index];
    }
}
