/*
 * Checks the scene flow and shared systems around the stages: the prologue, the title and its
 * three save slots, the Loading relay, play-time counting and saving by the GM object, Escape
 * handling, text tables and labels. Each test builds just the objects it needs with Obj and
 * Hidden, then drives them with UnityHost clicks, key presses, scene loads and frame steps.
 * Results are read from the active scene name, the static Global fields and PlayerPrefs. The save
 * test relies on PlayerPrefs outliving ResetGlobals to reload a slot.
 */
using System.Linq;
using GlobalMember;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FoundationTests : GameTest
{
    /// <summary>
    /// Name of the active scene, checked after clicks and steps to see where the flow has gone.
    /// </summary>
    static string Scene() { return SceneManager.GetActiveScene().name; }

    /// <summary>The prologue scene: ten slides under the manager, with picture and caption children.</summary>
    static GameObject Prologue()
    {
        // The manager's BoxCollider2D is the tap area that UnityHost.Click hits.
        GameObject manager = Obj("prologue_manager");
        manager.AddComponent<BoxCollider2D>();
        // The tornado is made hidden and handed to the manager as _tornado.
        GameObject tornado = Hidden("tornado", null, typeof(AudioSource), typeof(prologue_tornado));
        for (int i = 0; i < 10; i++)
        {
            // Slide 0 is named black_start and the rest slide_1 to slide_9; each picture is
            // renamed black after it is made, and each caption sits under its picture.
            GameObject slide = Obj(i == 0 ? "black_start" : "slide_" + i, manager, typeof(SpriteRenderer), typeof(prologue_image));
            GameObject picture = Obj("picture", slide, typeof(SpriteRenderer), typeof(prologue_image));
            picture.name = "black";
            Obj("caption", picture, typeof(TextMesh), typeof(prologue_text));
        }
        manager.AddComponent<prologue_manager>()._tornado = tornado;
        return manager;
    }

    [Fact]
    public void Prologue_plays_its_slides_by_tap_and_timer_then_opens_the_tutorial()
    {
        LoadTables();
        GameObject manager = Prologue();
        // Up to 6000 frames are run, stopping as soon as the tutorial scene is active; a tap is
        // tried every 120 frames, 60 frames into each period.
        for (int frame = 0; frame < 6000 && Scene() != "S_tutorial"; frame++)
        {
            // A tap lands only while the tap area is there (the manager zeroes it until a fade ends).
            if (frame % 120 == 60 && manager.GetComponent<BoxCollider2D>().size.x > 0) UnityHost.Click(manager);
            UnityHost.Step();
        }
        // Finishing the prologue stores prologue = 1 and opens the tutorial; the manager compares
        // equal to null because the scene change destroyed it.
        Assert.Equal("S_tutorial", Scene());
        Assert.Equal(1, PlayerPrefs.GetInt("prologue"));
        Assert.True(manager == null);
    }

    [Fact]
    public void Prologue_once_seen_opens_the_title_at_once_in_the_system_language()
    {
        PlayerPrefs.SetInt("prologue", 1);
        // The system language is Japanese only while the manager is created and English before the
        // frame runs, so Global.language = 2 shows the language was read at creation; 2 is also
        // the index whose tables carry the "[jp] " prefix.
        Application.systemLanguage = SystemLanguage.Japanese;
        Obj("prologue_manager", null, typeof(BoxCollider2D), typeof(prologue_manager));
        Application.systemLanguage = SystemLanguage.English;
        UnityHost.Step();
        Assert.Equal("1_main", Scene());
        Assert.Equal(2, Global.language);
    }

    [Theory]
    [InlineData(0, "")]
    [InlineData(1, "[kr] ")]
    [InlineData(2, "[jp] ")]
    public void Text_tables_load_in_the_chosen_language(int language, string prefix)
    {
        // Language 0 loads the plain tables, and 1 and 2 the ones whose entries start with "[kr] "
        // and "[jp] "; the weapon table holds 25 entries in each.
        LoadTables(language);
        Assert.Equal(25, Global.weapon.Count);
        Assert.StartsWith(prefix, Global.weapon[1].Name);
        Assert.StartsWith(prefix, Global.npc[7].Name);
        Assert.StartsWith(prefix, Global.etc_text[87]);
        Assert.NotEmpty(Global.Quest_Hubert);
        Assert.NotNull(Global.warning_t[0]);
    }

    [Fact]
    public void A_missing_json_key_loads_as_zero_or_null()
    {
        // Entries the JSON leaves out are read back as null strings and a zero Index rather than
        // raising errors.
        LoadTables();
        Assert.Null(Global.boss_name[14]);
        Assert.Null(Global.epic_talk[9, 0]);
        Assert.Equal(0, Global.item[0].Index);
    }

    /// <summary>The title: three slots with their play-time child, the marker and the preview.</summary>
    static GameObject[] Title()
    {
        // The preview with its weapon and clothes renderers is created first and shared by all
        // three slots through _dorothy.
        GameObject preview = Obj("main_dorothy");
        Obj("weapon", preview, typeof(SpriteRenderer));
        Obj("clothes", preview, typeof(SpriteRenderer));
        preview.AddComponent<main_dorothy>();
        GameObject data = Obj("data");
        GameObject[] slots = Enumerable.Range(0, 3).Select(i =>
        {
            GameObject slot = Obj("data_" + i, data);
            // Slots sit at y = 0, -2 and -4; the marker, made after them, is child 3 of data,
            // which the selection test compares with the chosen slot's position.
            slot.transform.localPosition = new Vector3(0, -2 * i, 0);
            slot.AddComponent<main_data>()._dorothy = preview;
            Obj("playtime", slot, typeof(TextMesh), typeof(main_playtime));
            return slot;
        }).ToArray();
        Obj("marker", data);
        UnityHost.Step();
        return slots;
    }

    static void Relay()
    {
        // A Loading object is created whenever the Loading scene comes up, and 3 frames cover the
        // load and the relay to the target scene.
        SceneManager.sceneLoaded += (s, m) => { if (s.name == "Loading") Obj("Loading", null, typeof(Loading)); };
        UnityHost.Step(3);
    }

    [Fact]
    public void A_new_slot_is_selected_then_started_with_a_new_character_and_goes_to_the_tutorial()
    {
        GameObject[] slots = Title();
        // The first click on slot 1 only selects it: datanum becomes 1 and the marker moves to the
        // slot. The second click starts the game.
        UnityHost.Click(slots[1]);
        Assert.Equal(1, Global.datanum);
        Assert.Equal(slots[1].transform.localPosition, slots[1].transform.parent.GetChild(3).localPosition);
        UnityHost.Click(slots[1]);
        Relay();
        Assert.Equal("S_tutorial", Scene());
        // The new character's stats sum to 12, both save keys of slot 1 are written, and every
        // treasure-box and lever flag starts true.
        DorothyData d = Global.dorothyData;
        Assert.Equal(12, d.Str + d.Dex + d.Health + d.Stamina);
        Assert.True(PlayerPrefs.HasKey("dorothydata_1") && PlayerPrefs.HasKey("savedata_1"));
        Assert.True(Global.Treasure_Box_bool.All(b => b) && Global.lever_bool.All(b => b));
    }

    [Fact]
    public void New_characters_stats_sum_to_twelve_each_in_range()
    {
        GameObject slot = Title()[0];
        for (int i = 0; i < 300; i++)
        {
            // Deleting the key before each LoadData makes each of the 300 calls roll a fresh
            // character, which must sum to 12 with every stat between 1 and 5.
            PlayerPrefs.DeleteKey("dorothydata_0");
            slot.GetComponent<main_data>().LoadData();
            DorothyData d = Global.dorothyData;
            Assert.Equal(12, d.Str + d.Dex + d.Health + d.Stamina);
            Assert.All(new[] { d.Str, d.Dex, d.Health, d.Stamina }, s => Assert.InRange(s, 1, 5));
        }
    }

    [Theory]
    [InlineData(0, "Blue_village", 0)]
    [InlineData(1, "Emerald_city", 5)]
    public void A_slot_past_the_tutorial_goes_to_its_last_town(int town, string scene, int stage)
    {
        // A finished tutorial in the saved data sends slot 0 to its last town: town 0 is
        // Blue_village at stage 0, town 1 Emerald_city at stage 5. One click starts slot 0 here,
        // whereas slot 1 in the new-slot test needed a selecting click first.
        PlayerPrefs.SetString("dorothydata_0", "{\"tutorial\":1,\"Str\":3}");
        PlayerPrefs.SetInt("last_town_num_0", town);
        GameObject slot = Title()[0];
        UnityHost.Click(slot);
        Relay();
        Assert.Equal(scene, Scene());
        Assert.Equal(stage, Global.stage_num);
        Assert.Equal(town, Global.last_town_num);
    }

    [Fact]
    public void A_slot_with_a_save_point_goes_to_that_stage_map()
    {
        // A save point stored as stage 6, map 2 sends the slot to scene stage_5_2 and sets
        // Dorothy's next position to the save point (3, 1, 0).
        PlayerPrefs.SetString("savedata_0", "{\"save_bool\":true,\"save_stage_num\":6,\"save_map_num\":2,\"save_point\":{\"x\":3.0,\"y\":1.0,\"z\":0.0}}");
        PlayerPrefs.SetInt("last_town_num_0", 1);
        GameObject slot = Title()[0];
        UnityHost.Click(slot);
        Relay();
        Assert.Equal("stage_5_2", Scene());
        Assert.Equal(new Vector3(3, 1, 0), Global.dorothy_next);
        Assert.Equal(1, Global.last_town_num);
    }

    [Fact]
    public void Title_buttons_open_the_delete_box_and_the_front_view_opens_the_slots_and_back_closes_them_with_fades()
    {
        GameObject box = Hidden("delete_box");
        Obj("delete", null, typeof(main_delete)).GetComponent<main_delete>()._delete_box = box;
        // The delete button opens the box it was given.
        UnityHost.Click(GameObject.Find("delete"));
        Assert.True(box.activeSelf);

        GameObject black = Obj("black", null, typeof(SpriteRenderer), typeof(main_black));
        GameObject data = Hidden("data"), back = Hidden("back"), front_view = Obj("front_view", null, typeof(BoxCollider2D));
        main_front front = front_view.AddComponent<main_front>();
        // The front view's fields are wired before the frame that starts it. Clicking it shows the
        // slot list and back button, hides itself and fades the black overlay above alpha 0.7 over
        // 60 frames; back undoes each step and fades the overlay below 0.
        front._data = data; front._front_view = front_view; front._black = black; front._back_button = back;
        back.AddComponent<main_back_button>()._front = front_view;
        UnityHost.Step();
        UnityHost.Click(front_view);
        Assert.True(data.activeSelf && back.activeSelf);
        Assert.False(front_view.activeSelf);
        UnityHost.Step(60);
        Assert.True(black.GetComponent<SpriteRenderer>().color.a > 0.7f);
        UnityHost.Click(back);
        Assert.False(data.activeSelf || back.activeSelf);
        Assert.True(front_view.activeSelf);
        UnityHost.Step(60);
        Assert.True(black.GetComponent<SpriteRenderer>().color.a < 0);
    }

    [Fact]
    public void Loading_relays_to_the_next_scene_a_frame_later_with_time_running()
    {
        // Time is stopped and the next scene is queued in next_scene_name before the Loading
        // object appears.
        Time.timeScale = 0;
        Global.next_scene_name.Append("Blue_village");
        Obj("Loading", null, typeof(Loading));
        // The first frame restarts time at 1, but the scene only changes on the second frame.
        UnityHost.Step();
        Assert.Equal(1f, Time.timeScale);
        Assert.NotEqual("Blue_village", Scene());
        UnityHost.Step();
        Assert.Equal("Blue_village", Scene());
    }

    [Fact]
    public void GM_counts_play_time_only_while_time_runs_and_saves_all_on_pause()
    {
        // Slot 2 is used so its keys can be told apart from the slot-0 ones.
        Global.datanum = 2;
        GameObject gm = Gm();
        // Over 200 running frames Time rises to between 2 and 4; 200 more frames with timeScale 0
        // add nothing.
        UnityHost.Step(200);
        int counted = Global.dorothyData.Time;
        Assert.InRange(counted, 2, 4);
        Time.timeScale = 0;
        UnityHost.Step(200);
        Assert.Equal(counted, Global.dorothyData.Time);

        Global.save_bool = true; Global.save_stage_num = 3; Global.stage_bool[4, 7] = true;
        // Pausing the application through GM saves slot 2's player data with the counted Time, its
        // save data and its minimap data.
        gm.SendMessage("OnApplicationPause", true);
        Assert.Contains("\"Time\":" + counted, PlayerPrefs.GetString("dorothydata_2"));
        Assert.True(PlayerPrefs.HasKey("savedata_2") && PlayerPrefs.HasKey("minimap_data_2"));
        // No main_data ran (a first launch goes straight to the tutorial): chests and levers are still saved closed.
        SaveData saved = JsonUtility.FromJson<SaveData>(PlayerPrefs.GetString("savedata_2"));
        Assert.True(saved.Treasure_Box_bool.All(b => b) && saved.lever_bool.All(b => b));

        UnityHost.LoadNow("1_main");
        // After a fresh title and ResetGlobals, the PlayerPrefs written above are all that carries
        // over; selecting and starting slot 2 brings back Time, the stage flag and a next scene of
        // stage_3_0 from save_stage_num 3.
        ResetGlobals();
        GameObject slot = Title()[2];
        UnityHost.Click(slot);
        UnityHost.Click(slot);
        Assert.Equal(counted, Global.dorothyData.Time);
        Assert.True(Global.stage_bool[4, 7]);
        Assert.Equal("stage_3_0", Global.next_scene_name.ToString());

        // A never-saved slot started next has no map flags of slot 2.
        UnityHost.Step();
        UnityHost.LoadNow("1_main");
        slot = Title()[1];
        UnityHost.Click(slot);
        UnityHost.Click(slot);
        Assert.False(Global.stage_bool[4, 7]);
    }

    static backbutton Back(int panels)
    {
        // Creates a back button with the given number of hidden panels and steps one frame before
        // any key is pressed.
        backbutton b = Obj("backbutton", null, typeof(backbutton)).GetComponent<backbutton>();
        b._etc_balloon = Enumerable.Range(0, panels).Select(i => Hidden("panel_" + i)).ToArray();
        UnityHost.Step();
        return b;
    }

    [Fact]
    public void Escape_quits_on_the_title_pauses_in_a_stage_and_closes_an_open_panel()
    {
        UnityHost.LoadNow("1_main");
        Back(5);
        // On the title scene Escape requests quit.
        UnityHost.PressKey(KeyCode.Escape);
        UnityHost.Step();
        Assert.True(Application.quitRequested);

        UnityHost.LoadNow("stage_1_1");
        backbutton b = Back(5);
        // In a stage the first Escape stops time and sets balloon_num to 3.
        UnityHost.PressKey(KeyCode.Escape);
        UnityHost.Step();
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(3, Global.balloon_num);

        // With panel 2 open, Escape closes only that panel and balloon_num stays 3; the next
        // Escape, with no panel open, restarts time and sets balloon_num back to 0.
        b._etc_balloon[2].SetActive(true);
        UnityHost.PressKey(KeyCode.Escape);
        UnityHost.Step();
        Assert.False(b._etc_balloon[2].activeSelf);
        Assert.Equal(3, Global.balloon_num);
        UnityHost.PressKey(KeyCode.Escape);
        UnityHost.Step();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, Global.balloon_num);
    }

    [Fact]
    public void Escape_on_the_world_map_goes_back_to_the_last_town()
    {
        UnityHost.LoadNow("3_world_map");
        GameObject b = Back(5).gameObject;
        // Nine map children are added under the back button with the last two switched off; with
        // last_town_num 1 an Escape leads to Emerald_city within two frames, the same town index 1
        // reaches from the title.
        for (int i = 0; i < 9; i++) Obj("map_" + i, b);
        b.transform.GetChild(7).gameObject.SetActive(false);
        b.transform.GetChild(8).gameObject.SetActive(false);
        Global.last_town_num = 1;
        UnityHost.PressKey(KeyCode.Escape);
        UnityHost.Step(2);
        Assert.Equal("Emerald_city", Scene());
    }

    [Fact]
    public void Ad_plugin_starts_when_its_object_wakes()
    {
        // The plugin's initCount is read before and after the object is created; waking the
        // component adds one.
        int before = IgaworksUnityAOS.IgaworksUnityPluginAOS.initCount;
        Obj("IGAW_Init", null, typeof(IGAW_Init));
        Assert.Equal(before + 1, IgaworksUnityAOS.IgaworksUnityPluginAOS.initCount);
    }

    [Fact]
    public void Labels_show_their_etc_text_and_shadows_follow_the_text_they_are_given()
    {
        // The Korean tables are loaded, so the label must show the prefixed entry 87.
        LoadTables(1);
        GameObject label = Obj("label", null, typeof(TextMesh));
        label.AddComponent<Etc_Text>().text_index = 87;
        text_shadow shadow = Obj("shadow", null, typeof(TextMesh), typeof(text_shadow)).GetComponent<text_shadow>();
        UnityHost.Step();
        Assert.Equal(Global.etc_text[87], label.GetComponent<TextMesh>().text);
        // trans_text sets the shadow's text as given, and trans_Anchor(1) sets its anchor to
        // MiddleRight.
        shadow.trans_text("+3");
        shadow.trans_Anchor(1);
        Assert.Equal("+3", shadow.GetComponent<TextMesh>().text);
        Assert.Equal(TextAnchor.MiddleRight, shadow.GetComponent<TextMesh>().anchor);
    }
}
