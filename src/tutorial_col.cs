/*
 * Trigger zones named T_col_1 to T_col_5 step through the children of _tutorial_UI as the object
 * named Dorothy enters them. Zone n shows child n and hides children n-1 and n+1, so moving either
 * way between neighbouring zones swaps the panel shown.
 */
using UnityEngine;

public class tutorial_col : MonoBehaviour
{
    public Transform _tutorial_UI;

    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // The match is by object name, so any other collider does nothing.
        if (other.name == "Dorothy")
        {
            // The case follows this zone's own name; a name outside T_col_1 to T_col_5 changes
            // nothing.
            switch (transform.name)
            {
                case "T_col_1":
                    _tutorial_UI.GetChild(0).gameObject.SetActive(false);
                    _tutorial_UI.GetChild(2).gameObject.SetActive(false);
                    _tutorial_UI.GetChild(1).gameObject.SetActive(true);
                    break;
                case "T_col_2":
                    _tutorial_UI.GetChild(1).gameObject.SetActive(false);
                    _tutorial_UI.GetChild(3).gameObject.SetActive(false);
                    _tutorial_UI.GetChild(2).gameObject.SetActive(true);
                    break;
                case "T_col_3":
                    _tutorial_UI.GetChild(2).gameObject.SetActive(false);
                    _tutorial_UI.GetChild(4).gameObject.SetActive(false);
                    _tutorial_UI.GetChild(3).gameObject.SetActive(true);
                    break;
                case "T_col_4":
                    _tutorial_UI.GetChild(3).gameObject.SetActive(false);
                    _tutorial_UI.GetChild(5).gameObject.SetActive(false);
                    _tutorial_UI.GetChild(4).gameObject.SetActive(true);
                    break;
                // The last zone has no child 6 to hide.
                case "T_col_5":
                    _tutorial_UI.GetChild(4).gameObject.SetActive(false);
                    _tutorial_UI.GetChild(5).gameObject.SetActive(true);
                    break;
            }
        }
    }
}
