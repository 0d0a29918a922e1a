using System.Text;
using UnityEngine;

/// <summary>
/// Revival stone count on the revival panel, with the shadow on child 0. A finished ad calls
/// trans() while the panel may never have been opened, so nothing here waits for an Awake.
/// </summary>
public class revival_stone_num : MonoBehaviour
{
    private StringBuilder text = new StringBuilder(8);

    public void trans()
    {
        text.Remove(0, text.Length);
        text.AppendFormat("{0:D}", GlobalMember.Global.myItem.revival_stone);
        GetComponent<TextMesh>().text = text.ToString();
        transform.GetChild(0).gameObject.GetComponent<TextMesh>().text = text.ToString();
    }
}
