/*
 * Each frame copies the shared balloon number and, only when it differs from last frame's value,
 * toggles the matching popup in a five-slot object array.
 */
using UnityEngine;

public class Balloon_manager : MonoBehaviour
{
    public int balloon_num;
    public int old_balloon_num;
    public GameObject[] balloon = new GameObject[5];

    // Use this for initialization
    void Start()
    {
        balloon_num = 0;
        // Starting at -1 lets the first Update act on any shared number of 0 or above.
        old_balloon_num = -1;
    }
    
    // Update is called once per frame
    void Update()
    {
        balloon_num = GlobalMember.Global.balloon_num;

        if (balloon_num != old_balloon_num) {
            // Any value n other than 0 or 2 shows slot n-1 and leaves the other slots as they are,
            // e.g. 3 shows slot 2.
            switch (balloon_num) {
                case 0:
                    for (int i=0; i<balloon.Length; i++) {
                        balloon[i].SetActive(false);
                    }
                    break;
                case 2 :
                    balloon[2].SetActive(false);
                    balloon[1].SetActive(true);
                    break;
                default :
                    balloon[balloon_num-1].SetActive(true);
                    break;
            }
        }

        old_balloon_num = balloon_num;
    }
}
