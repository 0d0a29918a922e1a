using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The text is read each time the object is enabled, so text_num must be set before it is shown
/// (as coupon_warning does).
/// </summary>
public class warning_text : MonoBehaviour
{
    TextMesh textmesh;
    public int text_num;

    private void Awake()
    {
        textmesh = gameObject.GetComponent<TextMesh>();
    }

    private void OnEnable()
    {
        textmesh.text = GlobalMember.Global.warning_t[text_num];

    }

}
