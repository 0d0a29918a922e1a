// The start: plays the host's part for the first scene and the title, as a player would.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static GameObject Obj(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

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
                GameObject gm = Obj("Gm");
                gm.AddComponent<GM>();
                gm.AddComponent<item_data>();
                GameObject preview = Obj("main_dorothy");
                Obj("weapon", preview.transform).AddComponent<SpriteRenderer>();
                Obj("clothes", preview.transform).AddComponent<SpriteRenderer>();
                preview.AddComponent<main_dorothy>();
                GameObject data = Obj("data");
                for (int i = 0; i < 3; i++)
                {
                    GameObject slot = Obj("data_" + i, data.transform);
                    slot.transform.localPosition = new Vector3(0, 2 - 2 * i, 0);
                    slot.AddComponent<BoxCollider2D>();
                    slot.AddComponent<main_data>()._dorothy = preview;
                    Obj("playtime", slot.transform).AddComponent<TextMesh>();
                    slot.transform.GetChild(0).gameObject.AddComponent<main_playtime>();
                }
                Obj("marker", data.transform);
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
        SceneManager.sceneLoaded += BuildScene;
        UnityHost.LoadNow("S_prologue");
        UnityHost.Step(2);

        GameObject slot0 = GameObject.Find("data_0");
        UnityHost.Click(slot0);
        UnityHost.Click(slot0);
        UnityHost.StepUntil(() => SceneManager.GetActiveScene().name == GlobalMember.Global.next_scene_name.ToString(), 10);

        DorothyData d = GlobalMember.Global.dorothyData;
        Console.WriteLine("scene reached: " + SceneManager.GetActiveScene().name);
        Console.WriteLine($"new character: Str {d.Str}, Dex {d.Dex}, Health {d.Health}, Stamina {d.Stamina} (sum {d.Str + d.Dex + d.Health + d.Stamina})");
        foreach (string key in new[] { "dorothydata_0", "savedata_0", "weapondata_0", "clothesdata_0", "accessorydata_0", "itemdata_0" })
            Console.WriteLine($"saved {key}: {PlayerPrefs.HasKey(key)}");
    }
}
