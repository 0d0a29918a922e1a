/*
 * Steps a marker right by 0.0912 (4.56 / 50) per bar_trans call from the x captured in Awake, and
 * init returns it there. Fifty calls move it 4.56 units.
 */
using UnityEngine;

public class alchemy_bar_select : MonoBehaviour
{

    float x, tempx;
    float scale_x;
    float plus_x;
    int soul_num = 50;
    private void Awake()
    {
        x = transform.localPosition.x;
        tempx = x;
        plus_x = 4.56f / soul_num;
    }

    public void init()
    {
        x = tempx;
        transform.localPosition = new Vector3(x, 0, -0.2f);

    }
    public void bar_trans()
    {
        x += plus_x;
        transform.localPosition = new Vector3(x, 0, -0.2f);

    }

}
