/*
 * On each enable, moves itself to the next of four fixed local positions, and deactivates itself
 * on the fifth enable.
 */
using UnityEngine;

public class finger : MonoBehaviour
{
    int finger_num = 0;
    void Awake()
    {
        finger_num = 0;
    }

    void OnEnable()
    {
        switch (finger_num)
        {
            case 0:
                this.transform.localPosition = new Vector3(-5.4f, 2, 6.5f);
                break;
            case 1:
                this.transform.localPosition = new Vector3(-4.1f, -0.35f, 6.5f);
                break;
            case 2:
                this.transform.localPosition = new Vector3(3.45f, -1.7f, 6.5f);
                break;
            case 3:
                this.transform.localPosition = new Vector3(5.9f, 2.2f, 6.5f);
                break;
            default:
                this.gameObject.SetActive(false);
                break;
        }
        // The counter rises after every enable, including the default case, so once it passes 3,
        // every later enable switches the object off.
        finger_num++;
    }
}
