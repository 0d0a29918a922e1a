using System.Text;
using UnityEngine;

/// <summary>
/// Potion counter of the stage UI: p_num follows GlobalMember.Global.potion_num and is shown as
/// text, with the shadow on child 0.
/// </summary>
public class potion_num : MonoBehaviour
{
    public int p_num;
    private TextMesh textmesh;
    private StringBuilder text = new StringBuilder(4);

    void Awake()
    {
        textmesh = GetComponent<TextMesh>();
        p_num = GlobalMember.Global.potion_num;
    }

    void Start()
    {
        trans();
    }

    public void potion_use()
    {
        p_num--;
        GlobalMember.Global.potion_num = p_num;
        trans();
    }

    /// <summary>
    /// Refills to 3, the count every stage start gives.
    /// </summary>
    public void potion_charge()
    {
        p_num = 3;
        GlobalMember.Global.potion_num = p_num;
        trans();
    }

    void trans()
    {
        text.Remove(0, text.Length);
        text.AppendFormat("{0:D}", p_num);
        textmesh.text = text.ToString();
        transform.GetChild(0).gameObject.GetComponent<text_shadow>().trans_text(text.ToString());
    }
}
