/*
 * Moves and narrows a bar one step per bar_trans call, and init puts it back at the x captured in
 * Awake with full scale.
 */
using UnityEngine;

public class alchemy_bar_black : MonoBehaviour
{

    float x, tempx;
    float scale_x;
    float plus_x;
    float plus_scale_x;
    int soul_num = 50;
    private void Awake()
    {
        x = transform.localPosition.x;
        tempx = x;
        scale_x = 1f;
        // With soul_num 50, each step shifts x by 0.0456, which is half the 0.0912 step of
        // alchemy_bar_select. Each step also lowers the scale by 0.02, so 50 calls bring it to
        // about 0.
        plus_x = (4.56f / soul_num) * 0.5f;
        plus_scale_x = 1f / soul_num;
    }

    public void init()
    {
        x = tempx;
        transform.localPosition = new Vector3(x, 0, -0.1f);
        scale_x = 1f;
        transform.localScale = new Vector3(scale_x, 1, 1);
    }
    public void bar_trans()
    {
        x += plus_x;
        transform.localPosition = new Vector3(x, 0, -0.1f);
        scale_x -= plus_scale_x;
        transform.localScale = new Vector3(scale_x, 1, 1);
    }

}
