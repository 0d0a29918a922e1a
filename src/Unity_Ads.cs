using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Die panel "video" button: a fully watched rewarded ad gives one revival stone.
/// </summary>
public class Unity_Ads : MonoBehaviour
{
    public GameObject _GM;
    public GameObject _revival_balloon;

    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                GlobalMember.Global.myItem.revival_stone++;
                _GM.GetComponent<item_data>().SaveItem();
                _revival_balloon.transform.GetChild(2).GetChild(1).gameObject.GetComponent<revival_stone_num>().trans();
                break;
            // A skipped or failed ad gives nothing.
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }
}
