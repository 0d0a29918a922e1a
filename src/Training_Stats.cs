/*
 * Sets the text of a training-screen stat label once, at start. The string is picked from the
 * GameObject's own name and the global language setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class Training_Stats : MonoBehaviour
{
    TextMesh textmesh;

    private void Awake()
    {
        textmesh = gameObject.GetComponent<TextMesh>();
    }

    void Start()
    {
        // Only language 0 and 1 are handled. Any other language, or a name outside the four cases,
        // leaves the TextMesh text as the scene set it. The shown label can differ from the object
        // name: "Str" reads "Atk" and "Dex" reads "Speed" in language 0. Awake must have run first
        // so that textmesh is set.
        switch (GlobalMember.Global.language)
        {
            case 0:

                switch (name)
                {
                    case "Str":
                        textmesh.text = "Atk";
                        break;
                    case "Dex":
                        textmesh.text = "Speed";
                        break;
                    case "Helth":
                        textmesh.text = "Helth";
                        break;
                    case "Stamina":
                        textmesh.text = "Stamina";
                        break;
                }
                break;

            case 1:

                switch (name)
                {
                    case "Str":
                        textmesh.text = "힘";
                        break;
                    case "Dex":
                        textmesh.text = "민첩";
                        break;
                    case "Helth":
                        textmesh.text = "체력";
                        break;
                    case "Stamina":
                        textmesh.text = "지구력";
                        break;
                }
                break;
        }
    }
}
