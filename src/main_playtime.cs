using UnityEngine;

/// <summary>
/// Play-time label of a title save slot: loads that slot's character and shows its Time as
/// hours:minutes:seconds. The slot number comes from the parent's name "data_N".
/// </summary>
public class main_playtime : MonoBehaviour
{
    public DorothyData dorothyData;
    TextMesh textmesh;

    void Start()
    {
        textmesh = GetComponent<TextMesh>();
        // "data_2" gives slot 2 and the key "dorothydata_2"; an empty slot keeps the defaults.
        string slot = transform.parent.name.Substring(5);
        JsonUtility.FromJsonOverwrite(PlayerPrefs.GetString("dorothydata_" + slot), dorothyData);

        int t = dorothyData.Time;
        textmesh.text = string.Format("{0:D2}:{1:D2}:{2:D2}", t / 3600, t / 60 % 60, t % 60);
    }
}
