using UnityEngine;

/// <summary>
/// Fills the talk balloon for one NPC: its portrait, and then the NPC menu with its name and small
/// talk, a story talk or the NPC's quest. The text_reader sits at child 1/0/0, as Balloon_state expects.
/// </summary>
public class talk_balloon : MonoBehaviour
{
    public GameObject _illust, _name;
    public Transform _select;

    /// <summary>
    /// The menu comes into view where the story talks leave it when they lead into it.
    /// </summary>
    public void talkselect(int npc_num)
    {
        _illust.GetComponent<Illust>().Trans(npc_num);
        _select.localPosition = new Vector3(-2.5f, -3.05f, -0.6f);
        _name.GetComponent<TextMesh>().text = GlobalMember.Global.npc[npc_num].Name;
        transform.GetChild(1).GetChild(0).GetChild(0).gameObject.GetComponent<text_reader>().Word(npc_num);
    }

    /// <summary>
    /// The menu goes behind the balloon (z 1) while the story runs; text_reader brings it back at
    /// the end of the talk.
    /// </summary>
    public void talk_epic(int npc_num)
    {
        _illust.GetComponent<Illust>().Trans(npc_num);
        _select.localPosition = new Vector3(-2.5f, -3.05f, 1);
        transform.GetChild(1).GetChild(0).GetChild(0).gameObject.GetComponent<text_reader>().epic_talk();
        transform.GetChild(1).GetChild(0).GetChild(0).gameObject.GetComponent<text_reader>().go();
    }

    /// <summary>
    /// Quest starts typing by itself.
    /// </summary>
    public void talk_quest(int npc_num)
    {
        _illust.GetComponent<Illust>().Trans(npc_num);
        transform.GetChild(1).GetChild(0).GetChild(0).gameObject.GetComponent<text_reader>().Quest(npc_num);
    }
}
