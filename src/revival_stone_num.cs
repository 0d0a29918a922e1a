using System.Text;
using UnityEngine;

/// <summary>
/// Revival stone count on the revival panel, with the shadow on child 0.
/// </summary>
public class revival_stone_num : MonoBehaviour
{
    private TextMesh textmesh;
    private StringBuilder text = new StringBuilder(8);

    void Awake()
    {
        textmesh = GetComponent<TextMesh>();
    }

    public void trans()
    {
        text.Remove(0, text.Length);
        text.AppendFormat("{0:D}", GlobalMember.Global.myItem.revival_stone);
        textmesh.text = text.ToString();
        transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_text(text.ToString());
    }
}
