/*
 * Each enable moves this object forward and then places _tutorial_inven_1, _tutorial_equip or
 * _tutorial_x, chosen by how many times it has been enabled.
 */
using UnityEngine;

public class tutorial_black : MonoBehaviour
{
    public Transform _tutorial_inven_1;
    public Transform _tutorial_equip;
    public Transform _tutorial_x;

    public int black_num;

    void Awake()
    {
        // OnEnable runs right after Awake, so the first enable sees -1, matches no case and does
        // nothing. Enables two to four place the three targets in order.
        black_num = -1;
    }

    void OnEnable()
    {
        switch (black_num)
        {
            case 0:
                transform.localPosition = new Vector3(0, 0, -0.5f);
                _tutorial_inven_1.localPosition = new Vector3(-1.38f, 1.38f, -1f);
                break;
            case 1:
                transform.localPosition = new Vector3(0, 0, -0.5f);
                _tutorial_equip.localPosition = new Vector3(1.05f, -1f, -1f);
                break;
            case 2:
                transform.localPosition = new Vector3(0, 0, -0.5f);
                _tutorial_x.localPosition = new Vector3(5.7f, 3f, -1f);
                break;
        }
        

        // The count rises after the switch, so from the fifth enable on nothing is placed.
        black_num++;
    }
}
