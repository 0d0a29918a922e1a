// The start: plays the host's part for the first scene and the title, as a player would.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    /// <summary>
    /// Parents with worldPositionStays false, so the child keeps the local position, rotation and
    /// scale it was created with instead of being adjusted to hold its world placement.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// Runs on every sceneLoaded event. Each scene gets a camera tagged MainCamera and then, chosen
    /// by scene name, the objects its scripts expect. Any other scene name gets only the camera.
    /// </summary>
    static void BuildScene(Scene scene, LoadSceneMode mode)
    {
        Console.WriteLine("scene loaded: " + scene.name);
        GameObject cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        switch (scene.name)
        {
            case "S_prologue":
                Obj("prologue_manager").AddComponent<prologue_manager>();
                Obj("Data_load").AddComponent<Data_load>();
                Obj("IGAW_Init").AddComponent<IGAW_Init>();
                break;
            case "1_main":
                GameObject preview = Obj("main_dorothy");
                Obj("weapon", preview.transform).AddComponent<SpriteRenderer>();
                Obj("clothes", preview.transform).AddComponent<SpriteRenderer>();
                preview.AddComponent<main_dorothy>();
                GameObject data = Obj("data");
                // Three save slots, data_0 to data_2, stacked at y 2, 0 and -2. main_playtime
                // takes the slot number from the text after "data_" in its parent's name, so these
                // names must keep that form.
                for (int i = 0; i < 3; i++)
                {
                    GameObject slot = Obj("data_" + i, data.transform);
                    slot.transform.localPosition = new Vector3(0, 2 - 2 * i, 0);
                    slot.AddComponent<BoxCollider2D>();
                    slot.AddComponent<main_data>()._dorothy = preview;
                    Obj("playtime", slot.transform).AddComponent<TextMesh>();
                    // Child 0 is the playtime label made on the line above.
                    slot.transform.GetChild(0).gameObject.AddComponent<main_playtime>();
                }
                Obj("marker", data.transform);
                // Hidden until the front view is tapped; main_front.OnMouseDown shows it.
                data.SetActive(false);
                GameObject black = Obj("black");
                black.AddComponent<SpriteRenderer>();
                black.AddComponent<main_black>();
                GameObject back = Obj("back_button");
                back.SetActive(false);
                GameObject front = Obj("front_view");
                front.AddComponent<BoxCollider2D>();
                main_front mf = front.AddComponent<main_front>();
                mf._data = data; mf._front_view = front; mf._black = black; mf._back_button = back;
                back.AddComponent<main_back_button>()._front = front;
                break;
            case "Loading":
                Obj("Loading").AddComponent<Loading>();
                break;
        }
    }

    static void Main()
    {
        UnityHost.Reset();
        PlayerPrefs.SetInt("prologue", 1);
        // Subscribed before the first load so that S_prologue is built too.
        SceneManager.sceneLoaded += BuildScene;
        UnityHost.LoadNow("S_prologue");
        UnityHost.Step(2);

        // The order matters: GameObject.Find only finds active objects, and data_0 lies under
        // data, which the front_view tap activates.
        UnityHost.Click(GameObject.Find("front_view"));
        UnityHost.Click(GameObject.Find("data_0"));
        // Steps until the active scene is the one named in next_scene_name, with 10 as the limit
        // passed to StepUntil.
        UnityHost.StepUntil(() => SceneManager.GetActiveScene().name == GlobalMember.Global.next_scene_name.ToString(), 10);

        Console.WriteLine("scene reached: " + SceneManager.GetActiveScene().name);
        DorothyData d = JsonUtility.FromJson<DorothyData>(PlayerPrefs.GetString("dorothydata_0"));
        Console.WriteLine($"new character saved in dorothydata_0: Str {d.Str}, Dex {d.Dex}, Health {d.Health}, Stamina {d.Stamina} (sum {d.Str + d.Dex + d.Health + d.Stamina})");
        SaveData save = JsonUtility.FromJson<SaveData>(PlayerPrefs.GetString("savedata_0"));
        // FindAll with b => b keeps the true entries, so each length counts the closed chests or
        // levers.
        Console.WriteLine($"savedata_0: chests closed {Array.FindAll(save.Treasure_Box_bool, b => b).Length} of 10, levers closed {Array.FindAll(save.lever_bool, b => b).Length} of 10");
    }
}
