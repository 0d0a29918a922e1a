using UnityEngine;

/// <summary>
/// Trigger zone around a town NPC. touch_bool is true while Dorothy stands inside it; touch_manager
/// opens the talk only then.
/// </summary>
public class npc_col : MonoBehaviour
{
    public bool touch_bool;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Dorothy")
        {
            touch_bool = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == "Dorothy")
        {
            touch_bool = false;
        }
    }
}
