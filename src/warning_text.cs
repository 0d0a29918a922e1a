using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The text is chosen once in Awake. Changing text_num after the first activation does not change
/// what is shown.
/// </summary>
public class warning_text : MonoBehaviour
{
    TextMesh textmesh;
    public int text_num;

    private void Awake()
    {
        textmesh = gameObject.GetComponent<TextMesh>();

        textmesh.text = GlobalMember.Global.warning_t[text_num];

    }

}
