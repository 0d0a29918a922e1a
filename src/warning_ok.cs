/*
 * Handles the buttons of warning and confirm balloons by button name. Most hide the parent
 * balloon. reinforce_yes and town_ok also switch the BGM to track 0 through Camera_init and hide
 * the grandparent as well.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class warning_ok : MonoBehaviour
{
    public GameObject _camera;

    private void OnMouseDown()
    {
        switch (name)
        {
            case "ok":
                transform.parent.gameObject.SetActive(false);
                break;
            case "reinforce_yes":

                _camera.GetComponent<Camera_init>().BGM_trans(0);

                transform.parent.gameObject.SetActive(false);
                transform.parent.parent.gameObject.SetActive(false);
                break;
            case "reinforce_no":
                transform.parent.gameObject.SetActive(false);
                break;
            case "town_ok":

                _camera.GetComponent<Camera_init>().BGM_trans(0);

                transform.parent.gameObject.SetActive(false);
                transform.parent.parent.gameObject.SetActive(false);
                break;
            case "close":
                // The talk balloon's close button (its child 10) closes the talk as the back key does.
                GlobalMember.Global.balloon_num = 0;
                break;
        }
        // Every press, including close and unknown names, sets the time scale back to 1, which
        // ends any pause made by a time scale of 0.
        Time.timeScale = 1;
    }
}
