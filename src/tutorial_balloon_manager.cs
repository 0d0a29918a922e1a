using UnityEngine;

public class tutorial_balloon_manager : MonoBehaviour
{
    public int balloon_num;
    public int old_balloon_num;
    public GameObject[] balloon = new GameObject[5];

    // Start is called before the first frame update
    void Start()
    {
        balloon_num = 0;
        // -1 ensures the first frame applies the global number, even when it is 0.
        old_balloon_num = -1;
        // A new slot's tutorial opens talk 0.
        if (GlobalMember.Global.dorothyData.tutorial == 0)
        {
            GlobalMember.Global.balloon_num = 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        balloon_num = GlobalMember.Global.balloon_num;

        // The item balloon opened at talk line 8 was closed: back to the talk, which goes on.
        if (balloon_num == 2 && old_balloon_num == 2 && !balloon[1].activeSelf)
        {
            GlobalMember.Global.balloon_num = 1;
            balloon[0].transform.GetChild(1).GetChild(0).GetChild(0).gameObject.GetComponent<text_reader>().text_tutorial();
        }

        // Acts only on a change, so nothing is redone while the number holds.
        if (balloon_num != old_balloon_num)
        {
            switch (balloon_num)
            {
                case 0:
                    for(int i = 0; i < balloon.Length; i++)
                    {
                        balloon[i].SetActive(false);
                    }
                    break;
                case 1:
                    balloon[1].SetActive(false);
                    balloon[0].SetActive(true);
                    balloon[0].transform.localPosition = new Vector3(0, 0, 8);
                    break;
                case 2:
                    // Shifts the first balloon aside so the second shows beside it.
                    balloon[0].transform.localPosition = new Vector3(-20, 0, 8);
                    balloon[1].SetActive(true);
                    break;
                default:
                    // From 3 on, balloon n-1 is added and earlier ones stay; numbers past the
                    // array throw.
                    balloon[balloon_num - 1].SetActive(true);
                    break;
            }
        }

        old_balloon_num = balloon_num;
    }
}
