// NPC talk, story talks, quests, the tutorial and the pop-up panels.
using System;
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using GlobalMember;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Tests the talk system by building a town or boss room in code and driving it frame by frame
/// through UnityHost. Scene writes a JSON character into save slot 0, loads the scene and wires
/// together the talk balloon, menu, quest tracker, NPC marks, reward panel, Oz stages, camera and
/// touch input, then steps three frames. Tests then set Global values or tap objects and step
/// frames. They check live Global state, and sometimes the slot read back through Saved. Skip and
/// Talk are shared helpers, and the last few tests build their own small objects without Scene.
/// </summary>
public class TalkTests : GameTest
{
    /// <summary>
    /// Touch_manager's mask is 1 &lt;&lt; 5 = 32, so any object the tests touch through it (the
    /// potion, tapped NPCs) is moved onto layer 5 to match.
    /// </summary>
    const int UiLayer = 5;
    /// <summary>
    /// Scene fills these, and each Scene call replaces them, so a test that reloads a scene must
    /// read them only after the new call.
    /// </summary>
    GameObject dorothy, balloon, reader, skip, accept, rewardButton, rewardPanel, close, nameLabel, finger, hint;
    GameObject select, illust, tracker, bangs, black, boss, itemBalloon, potion;
    GameObject[] panels;

    text_reader Reader { get { return reader.GetComponent<text_reader>(); } }
    /// <summary>
    /// The TextMesh the reader types into, read fresh on each access. While a line is typing it
    /// holds only a prefix, which is why the tests use Assert.StartsWith(Shown, line): it passes
    /// for any prefix of line.
    /// </summary>
    string Shown { get { return reader.GetComponent<TextMesh>().text; } }

    static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    /// <summary>The talk balloon as the towns hold it: frame, the talk page (text at 1/0/0, accept 1/1, reward 1/2),
    /// pages 2-5, skip (6), name (7), close (10); the menu with its quest entry (5), the portrait, the tracker,
    /// the NPC marks, the reward panel, Balloon_manager and the Gm. Character data comes from the slot.</summary>
    void Scene(string scene, string character, bool tutorial = false)
    {
        // Tables load first so the tests can read Global.npc, epic_talk and the quest rows they
        // compare against.
        LoadTables();
        // The character goes into the slot before the scene loads, under the same key Saved reads
        // back.
        PlayerPrefs.SetString("dorothydata_0", character);
        UnityHost.LoadNow(scene);
        dorothy = Dorothy();
        Add<BoxCollider2D>(dorothy);
        GameObject gm = GameObject.Find("Gm");
        // The cinematics component sits on Gm itself; the Oz test finds it there to check
        // IsPlaying.
        Add<cinematic_manager>(gm).Cinematics = Add<ProCamera2DCinematics>(gm);

        balloon = Obj("talk_balloon");
        Obj("frame", balloon);
        GameObject page = Obj("page", balloon);
        reader = Obj("text", Obj("box", page), typeof(TextMesh));
        // Hidden objects start inactive; the accept and reward buttons only appear when a talk
        // reaches them, and tests wait on that.
        accept = Hidden("accept", page, typeof(BoxCollider2D), typeof(text_skip));
        rewardButton = Hidden("reward", page, typeof(BoxCollider2D), typeof(question_button));
        // Placeholder pages keep the sibling indices of the summary: frame 0, page 1, pages 2-5,
        // skip 6, name 7, parts 8-9, close 10.
        for (int i = 2; i < 6; i++) Obj("page_" + i, balloon);
        skip = Hidden("skip", balloon, typeof(BoxCollider2D), typeof(text_skip));
        nameLabel = Obj("name", balloon, typeof(TextMesh));
        Obj("part_8", balloon); Obj("part_9", balloon);
        close = Obj("close", balloon, typeof(BoxCollider2D), typeof(warning_ok));

        select = Obj("select");
        // Five plain entries make the quest entry child 5, the index the tests tap and inspect.
        for (int i = 0; i < 5; i++) Obj("entry_" + i, select);
        GameObject quest = Obj("quest", select, typeof(BoxCollider2D));
        // Quest looks 0-2; the first test expects look 1 (taken) for the chief and look 0 off in
        // both cases.
        for (int i = 0; i < 3; i++) Obj("state_" + i, quest);
        Add<quest_state>(quest)._talk_balloon = balloon;
        illust = Obj("illust", null, typeof(SkeletonAnimation), typeof(Illust));
        // Twelve separate instances, so Assert.Same can tell which index the chosen npc_num
        // picked.
        illust.GetComponent<Illust>().skeletonData = Enumerable.Range(0, 12).Select(i => new SkeletonDataAsset()).ToArray();
        tracker = Obj("quest_manager");
        for (int i = 0; i < 5; i++) Obj("line_" + i, tracker, typeof(TextMesh));
        Add<quest_manager>(tracker);
        bangs = Obj("bang_manager");
        // The mark order chief, mayor, trainer, smith, trainer_e, soilder is the child order the
        // marks test lists by index.
        foreach (string npc in new[] { "chief", "mayor", "trainer", "smith", "trainer_e", "soilder" }) Obj(npc, bangs);
        Add<npc_bang>(bangs);
        finger = Hidden("finger");
        hint = Hidden("hint_balloon");
        black = Hidden("ui_black", null, typeof(SpriteRenderer), typeof(start_black));
        // The Oz stages (oz_1, oz_2, oz_3, then the object talk 6 shows), each with the room's door.
        GameObject oz = Obj("oz");
        // The three stages are children 0-2 of oz and "epic" is child 3; the loop below and the
        // death test reach them by index.
        foreach (string name in new[] { "oz_1", "oz_2", "oz_3" }) Hidden(name, oz, typeof(Rigidbody2D), typeof(SkeletonAnimation), typeof(Boss_AI));
        Hidden("epic", oz);
        GameObject bar = Obj("boss_hp", null, typeof(Boss_hp));
        for (int i = 0; i < 3; i++)
        {
            Boss_AI ai = oz.transform.GetChild(i).GetComponent<Boss_AI>();
            ai._GM = gm; ai._talk_balloon = balloon; ai.Hp_bar = bar;
            // Each stage gets its own door object.
            ai._door = Obj("door", null, typeof(SkeletonAnimation), typeof(AudioSource), typeof(boss_room_door));
        }
        // Oz 1 is the boss the reader opens talks with and the one Oz tests activate.
        boss = oz.transform.GetChild(0).gameObject;

        rewardPanel = Obj("reward_panel");
        GameObject souls = Obj("souls", rewardPanel);
        // The count (child 2 of souls, child 0 of the panel) is where the reward test reads the
        // soul figure.
        Obj("icon", souls); Obj("label", souls); Obj("count", souls, typeof(TextMesh), typeof(reward));
        GameObject item = Obj("item", rewardPanel);
        Obj("image", item, typeof(SpriteRenderer), typeof(reward));
        // The item name is child 1 of item (child 1 of the panel); "take" becomes child 2, the
        // button that pays out.
        Obj("name", item, typeof(TextMesh), typeof(reward));
        Obj("count", item, typeof(TextMesh), typeof(reward));
        quest_success take = Obj("take", rewardPanel, typeof(BoxCollider2D), typeof(quest_success)).GetComponent<quest_success>();
        take._GM = gm; take._quest_manager = tracker; take._bang_manager = bangs; take._talk_balloon = balloon;
        Add<reward_manager>(rewardPanel);
        // The reward button opens the reward panel.
        rewardButton.GetComponent<question_button>()._balloon = rewardPanel;

        text_reader r = Add<text_reader>(reader);
        r._skip = skip; r._finger = finger; r._Dorothy_state = Obj("Dorothy_state"); r._GM = gm; r._select = select.transform;
        r._ui_black = black; r._talk_boss = boss;
        // Skip and accept share one wiring: both point at the reader, tracker, marks, Gm and hint.
        foreach (text_skip s in new[] { skip, accept }.Select(b => b.GetComponent<text_skip>()))
        {
            s._text = reader; s._quest_manager = tracker; s._bang_manager = bangs; s._GM = gm; s._hint_balloon = hint;
        }
        talk_balloon talk = Add<talk_balloon>(balloon);
        talk._illust = illust; talk._name = nameLabel; talk._select = select.transform;
        Balloon_state state = Add<Balloon_state>(balloon);
        state._select = select.transform; state._icon_select = Obj("icon_select").transform;
        state._item_inven_select = Obj("inven_select").transform; state._item_infor = Obj("item_infor"); state._soul = Obj("soul").transform;

        itemBalloon = Obj("item_balloon");
        // Order matters: balloon_num n shows panels[n - 1], so 1 is the talk balloon and 2 the
        // item balloon, and 0 hides them all.
        panels = new[] { balloon, itemBalloon, Obj("pause_balloon"), Obj("die_balloon"), Obj("MiniMap_balloon") };
        GameObject manager = Obj("Balloon_manager");
        // The tutorial scene gets the tutorial variant of the manager on the same panel array.
        if (tutorial) Add<tutorial_balloon_manager>(manager).balloon = panels;
        else Add<Balloon_manager>(manager).balloon = panels;

        GameObject cam = MainCamera();
        cam.AddComponent<AudioSource>();
        cam.AddComponent<ProCamera2DShake>();
        Camera_init init = cam.AddComponent<Camera_init>();
        // Three empty clips fill the camera's BGM slots.
        init.BGM = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
        init._talk_balloon = balloon;
        Touch_manager touch = Obj("touch_manager", null, typeof(Touch_manager)).GetComponent<Touch_manager>();
        touch.touchInputMask = 1 << UiLayer;
        touch._Maincamera = cam.transform;
        touch._talk_balloon = balloon; touch._text_reader = reader; touch._finger = finger; touch._Dorothy_state = r._Dorothy_state;
        potion = Obj("potion", null, typeof(BoxCollider2D));
        potion.layer = UiLayer;
        // The potion sits at (6, -3, 0) on the UI layer, so a touch there reaches it through the
        // mask.
        potion.transform.localPosition = new Vector3(6, -3, 0);
        touch._potion_num = Obj("potion_num", null, typeof(TextMesh));
        Obj("shadow", touch._potion_num, typeof(TextMesh), typeof(text_shadow));
        touch._potion_num.AddComponent<potion_num>();
        touch.button_sound_manager = Obj("button_sound_manager", null, typeof(AudioSource), typeof(button_sound_manager));
        // Three frames let the new components run before the test acts, and any talk the slot
        // calls for starts here.
        UnityHost.Step(3);
    }

    /// <summary>Waits for the line to be typed out (or for a button the line end shows), then taps skip.</summary>
    void Skip()
    {
        // Waits at most 600 frames for skip to show; the assertion fails if the line never
        // finishes.
        Assert.True(UnityHost.StepUntil(() => skip.activeInHierarchy, 600));
        UnityHost.Click(skip);
        UnityHost.Step();
    }

    void Talk(int talk)
    {
        // Marks the talk as due in the live data, then balloon_num 1 asks for the talk balloon,
        // which the one frame below shows before the talk starts.
        Global.dorothyData.epic_talk_num = talk;
        Global.dorothyData.epic_talk_bool = true;
        Global.balloon_num = 1;
        UnityHost.Step();
        // Passes 0 only for talk 0 and 5 for every other talk.
        balloon.GetComponent<talk_balloon>().talk_epic(talk == 0 ? 0 : 5);
    }

    /// <summary>
    /// Parses the slot anew, so assertions see what was saved, not Global.dorothyData.
    /// </summary>
    static DorothyData Saved() { return JsonUtility.FromJson<DorothyData>(PlayerPrefs.GetString("dorothydata_0")); }

    // ----- talks, quests, the tutorial and the panels -----

    [Theory]
    [InlineData("chief", 1, -8f)]
    [InlineData("smith_e", 8, -7.81f)]
    public void Tapping_a_town_npc_opens_its_menu_with_name_portrait_and_small_talk_and_close_shuts_it(string npc, int num, float y)
    {
        // Main quest 1 taken, so the chief's menu shows the taken look on its quest entry.
        Scene("Blue_village", "{\"tutorial\":1,\"main_q_num\":1,\"main_q_state\":1}");
        GameObject target = Obj(npc, null, typeof(BoxCollider2D), typeof(npc_col));
        target.layer = UiLayer;
        // Dorothy must enter the NPC's zone before the tap counts; the rule test below shows a tap
        // after leaving does nothing.
        UnityHost.Trigger(target, dorothy);
        UnityHost.Touch(target, TouchPhase.Began);
        UnityHost.Step(2);

        // The chief row gives npc_num 1 with the portrait at y -8; smith_e gives 8 at y -7.81.
        Assert.Equal(num, Global.npc_num);
        Assert.True(balloon.activeSelf);
        Assert.Equal(Global.npc[num].Name, nameLabel.GetComponent<TextMesh>().text);
        Assert.Same(illust.GetComponent<Illust>().skeletonData[num], illust.GetComponent<SkeletonAnimation>().skeletonDataAsset);
        Assert.Equal(y, illust.transform.localPosition.y);
        // The small talk may be any of the NPC's four lines, so the test accepts each of them.
        Assert.Contains(Shown, new[] { Global.npc[num].Word, Global.npc[num].Talk_0, Global.npc[num].Talk_1, Global.npc[num].Talk_2 });
        Assert.Equal(new Vector3(-2.5f, -3.05f, -0.6f), select.transform.localPosition);
        // The menu's quest entry shows the taken look (state 1) for the chief, none for the smith.
        Assert.Equal(num == 1, select.transform.GetChild(5).GetChild(1).gameObject.activeSelf);
        Assert.False(select.transform.GetChild(5).GetChild(0).gameObject.activeSelf);

        // Close returns balloon_num to 0, which hides the balloon.
        UnityHost.Click(close);
        UnityHost.Step();
        Assert.Equal(0, Global.balloon_num);
        Assert.False(balloon.activeSelf);
    }

    [Fact]
    public void A_story_talk_types_its_lines_and_skip_goes_to_the_next_then_closes()
    {
        // Arriving in Blue_village with talk 2 due opens it on Hubert.
        Scene("Blue_village", "{\"tutorial\":1,\"epic_talk_bool\":true,\"epic_talk_num\":2}");
        // Ten frames give the due talk time to open once the scene is up.
        UnityHost.Step(10);
        Assert.True(balloon.activeSelf);
        // Close stays hidden during a story talk.
        Assert.False(close.activeSelf);
        Assert.StartsWith(Shown, Global.epic_talk[2, 0]);
        Assert.True(Shown.Length < Global.epic_talk[2, 0].Length);
        Skip();
        Assert.StartsWith(Shown, Global.epic_talk[2, 1]);
        for (int i = 1; i <= 4; i++) Skip();

        // Ending talk 2 moves the number to 3 in both the live data and the slot and clears the
        // due flag.
        Assert.Equal(3, Global.dorothyData.epic_talk_num);
        Assert.Equal(3, Saved().epic_talk_num);
        Assert.False(Saved().epic_talk_bool);
        // After 70 frames the balloon has closed and close is back for later talks.
        UnityHost.Step(70);
        Assert.Equal(0, Global.balloon_num);
        Assert.False(balloon.activeSelf);
        Assert.True(close.activeSelf);
    }

    [Theory]
    [InlineData(5)]
    [InlineData(6)]
    public void Oz_opens_talk_5_whose_end_starts_the_boss_and_on_a_retry_appears_at_once(int epic)
    {
        Scene("S_boss_room", "{\"tutorial\":1,\"main_q_state\":1,\"epic_talk_num\":" + epic + "}");
        // The boss is switched on by the test.
        boss.SetActive(true);
        UnityHost.Step(3);
        // With epic 5 the talk opens; with epic 6 it was already held, so no talk shows.
        Assert.Equal(epic == 5, balloon.activeSelf);
        if (epic == 5)
        {
            Assert.StartsWith(Shown, Global.epic_talk[5, 0]);
            for (int i = 0; i <= 5; i++) Skip();
            Assert.Equal(6, Saved().epic_talk_num);
        }
        // Either way the boss starts: the camera cinematic plays and Oz runs "appear".
        Assert.True(GameObject.Find("Gm").GetComponent<ProCamera2DCinematics>().IsPlaying);
        Assert.Equal("appear", boss.GetComponent<SkeletonAnimation>().AnimationName);
        UnityHost.Step(70);
        Assert.Equal(0, Global.balloon_num);
    }

    [Fact]
    public void Oz_3s_death_opens_talk_6_whose_end_resets_the_run_and_talk_7_opens_in_Emerald_city()
    {
        Scene("S_boss_room", "{\"tutorial\":1,\"main_q_state\":1,\"epic_talk_num\":6}");
        // A run state with stage 4, map 3, the key and no potions, so the reset after talk 6 can
        // be seen.
        Global.stage_num = 4; Global.map_num = 3; Global.key = true; Global.potion_num = 0;
        GameObject oz3 = boss.transform.parent.GetChild(2).gameObject;
        oz3.SetActive(true);
        UnityHost.Step();
        // The death event is raised on the Spine state directly instead of playing the death
        // animation.
        oz3.GetComponent<SkeletonAnimation>().state.RaiseEvent("oz3_die_end");
        UnityHost.Step(2);
        Assert.False(oz3.activeSelf);
        Assert.True(balloon.activeSelf);
        Assert.StartsWith(Shown, Global.epic_talk[6, 0]);
        for (int i = 0; i <= 10; i++) Skip();

        Assert.Equal(7, Saved().epic_talk_num);
        Assert.Equal(dorothy.GetComponent<PlayerController>().MaxHp, Global.hp);
        // The reset moves stage 4 to 5, map 3 to 0, drops the key, refills potions to 3 and
        // restores full hp.
        Assert.Equal(5, Global.stage_num);
        Assert.Equal(0, Global.map_num);
        Assert.False(Global.key);
        Assert.Equal(3, Global.potion_num);
        Assert.Equal("Emerald_city", Global.next_scene_name.ToString());
        Assert.True(black.activeSelf);
        // The black screen leads to the Loading scene within 60 frames.
        Assert.True(UnityHost.StepUntil(() => SceneManager.GetActiveScene().name == "Loading", 60));
        // Rebuilding Emerald_city from the saved slot shows talk 7 opens from what talk 6 saved.
        Scene("Emerald_city", PlayerPrefs.GetString("dorothydata_0"));
        Assert.True(balloon.activeSelf);
        Assert.StartsWith(Shown, Global.epic_talk[7, 0]);
    }

    [Theory]
    [InlineData(1, 5, true, false)]
    [InlineData(3, 7, false, true)]
    [InlineData(4, 4, true, false)]
    public void Talks_1_and_4_lead_into_the_menu_and_talk_3_stays_armed_for_talk_4(int talk, int last, bool menu, bool armed)
    {
        Scene("Emerald_city", "{\"tutorial\":1,\"main_q_state\":1}");
        // A table row may hold only the talk's own lines.
        for (int j = last + 1; j < 11; j++) Global.epic_talk[talk, j] = null;
        Talk(talk);
        // While the talk runs the menu sits at z 1; after it, it returns to (-2.5, -3.05, -0.6).
        Assert.Equal(1f, select.transform.localPosition.z);
        // last + 1 skips end the talk: 6 for talk 1, 8 for talk 3, 5 for talk 4.
        for (int i = 0; i <= last; i++) Skip();
        UnityHost.Step(70);

        Assert.Equal(talk + 1, Saved().epic_talk_num);
        // Only talk 3 leaves the due flag set, so talk 4 opens next.
        Assert.Equal(armed, Saved().epic_talk_bool);
        Assert.Equal(new Vector3(-2.5f, -3.05f, -0.6f), select.transform.localPosition);
        // Talks 1 and 4 end in the menu with the finger shown; talk 3 closes the balloon.
        Assert.Equal(menu, finger.activeSelf);
        Assert.Equal(menu, balloon.activeSelf);
        // Talk 4 sets special_scene_num to 1; the others leave it 0.
        Assert.Equal(talk == 4 ? 1 : 0, Saved().special_scene_num);
    }

    [Fact]
    public void Hubert_offers_the_main_quest_and_a_tap_accepts_it_saves_and_the_tracker_shows_it()
    {
        // A fresh slot with no main quest makes Hubert open his offer on arrival.
        Scene("Blue_village", "{\"tutorial\":1}");
        UnityHost.Step(5);
        // The chief's mark shows while the quest is on offer.
        Assert.True(bangs.transform.Find("chief").gameObject.activeSelf);
        Assert.False(close.activeSelf);
        Assert.StartsWith(Shown, Global.Quest_Hubert[0].Quest_0);
        Skip();
        Assert.StartsWith(Shown, Global.Quest_Hubert[0].Quest_1);
        // Reading the offer doesn't accept it; the second skip does.
        Assert.Equal(0, Global.dorothyData.main_q_state);
        Skip();

        Assert.Equal(1, Saved().main_q_state);
        Assert.Equal(Global.Quest_Hubert[0].Quest_text, tracker.transform.GetChild(0).GetComponent<TextMesh>().text);
        Assert.True(tracker.transform.GetChild(0).gameObject.activeSelf);
        // Accepting clears the chief's mark and shows close and the hint.
        Assert.False(bangs.transform.Find("chief").gameObject.activeSelf);
        Assert.True(close.activeSelf);
        Assert.True(hint.activeSelf);
        UnityHost.Step();
        Assert.False(balloon.activeSelf);
    }

    [Theory]
    [InlineData(0, 100, 3, 1)]
    [InlineData(1, 200, 0, 1)]
    [InlineData(3, 400, 3, 2)]
    public void A_finished_main_quest_pays_souls_and_the_item_and_moves_on_and_the_last_in_Blue_village_arms_talk_2(int quest, int souls, int kind, int num)
    {
        // main_q_state 2 means the quest is done, so Hubert's success line and the reward button
        // come up.
        Scene("Blue_village", "{\"tutorial\":1,\"Soul\":5,\"main_q_num\":" + quest + ",\"main_q_state\":2}");
        // Stones are read before paying, since quest 0's item adds two.
        int stones = Global.myItem.reinforce_stone;
        Assert.True(UnityHost.StepUntil(() => rewardButton.activeSelf, 600));
        Assert.Equal(Global.Quest_Hubert[quest].Quest_Success, Shown);
        UnityHost.Click(rewardButton);
        Assert.True(rewardPanel.activeSelf);
        // The soul figure comes from the row: 100, 200 or 400.
        Assert.Equal($"{souls}", rewardPanel.transform.GetChild(0).GetChild(2).GetComponent<TextMesh>().text);
        // kind 0 looks the name up in the weapon table, any other kind in the item table.
        string item = kind == 0 ? Global.weapon[num].Name : Global.item[num].Name;
        Assert.Equal(item, rewardPanel.transform.GetChild(1).GetChild(1).GetComponent<TextMesh>().text);

        // Taking pays out: with Soul 5 and quest 0 the slot holds 105.
        UnityHost.Click(rewardPanel.transform.GetChild(2).gameObject);
        Assert.Equal(5 + souls, Saved().Soul);
        Assert.Equal(quest + 1, Saved().main_q_num);
        Assert.Equal(0, Saved().main_q_state);
        // Only the last Blue_village quest, 3, arms talk 2.
        Assert.Equal(quest == 3, Saved().epic_talk_bool);
        if (quest == 0) Assert.Equal(stones + 2, Global.myItem.reinforce_stone);
        else if (kind == 0) Assert.Equal(0, Global.myWeapon_int[num]);
        Assert.False(tracker.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(close.activeSelf);
        Assert.False(rewardPanel.activeSelf);
    }

    [Fact]
    public void A_tap_on_the_quest_entry_offers_a_sub_quest_accepted_on_the_accept_button_and_saved()
    {
        Scene("Blue_village", "{\"tutorial\":1,\"main_q_num\":1,\"main_q_state\":1}");
        // Opens the menu as if npc 2 were tapped, without a touch.
        Global.balloon_num = 1;
        Global.npc_num = 2;
        UnityHost.Step();
        UnityHost.Click(select.transform.GetChild(5).gameObject);
        Assert.StartsWith(Shown, Global.Quest_Salem[0].Quest_0);
        Skip();
        // At the offer's end accept replaces skip, and close shows beside it.
        Assert.True(UnityHost.StepUntil(() => accept.activeSelf, 600));
        Assert.False(skip.activeSelf);
        Assert.True(close.activeSelf);
        UnityHost.Click(accept);

        // Accepting saves sub quest 0 as taken with no progress.
        Assert.Equal(1, Saved().sub_q_state[0]);
        Assert.Equal(0, Saved().sub_q_ing[0]);
        Assert.Equal(Global.Quest_Salem[0].Quest_text + " 0/" + Global.Quest_Salem[0].Quest_num,
            tracker.transform.GetChild(1).GetComponent<TextMesh>().text);
        // The trainer's mark clears once the quest is taken.
        Assert.False(bangs.transform.Find("trainer").gameObject.activeSelf);
        Assert.False(accept.activeSelf);
    }

    [Fact]
    public void A_new_slots_tutorial_opens_talk_0_runs_through_the_item_step_and_leads_to_talk_1_in_Blue_village()
    {
        // The tutorial flag swaps in the tutorial balloon manager.
        Scene("S_tutorial", "{\"tutorial\":0}", tutorial: true);
        Assert.True(balloon.activeSelf);
        Skip();
        // Line 1 asks for the potion: the finger shows and the potion press goes on.
        Assert.True(UnityHost.StepUntil(() => finger.activeSelf, 600));
        Assert.False(skip.activeSelf);
        UnityHost.Touch(potion, TouchPhase.Began);
        UnityHost.Step();
        Assert.StartsWith(Shown, Global.epic_talk[0, 2]);
        for (int line = 2; line <= 8; line++) Skip();
        UnityHost.Step();
        // balloon_num 2 shows the item balloon and the talk balloon moves off to x -20.
        Assert.Equal(2, Global.balloon_num);
        Assert.True(itemBalloon.activeSelf);
        Assert.Equal(-20f, balloon.transform.localPosition.x);

        // Closing the item balloon goes back to the talk at line 9.
        itemBalloon.SetActive(false);
        UnityHost.Step(2);
        Assert.Equal(1, Global.balloon_num);
        Assert.Equal(0f, balloon.transform.localPosition.x);
        Assert.StartsWith(Shown, Global.epic_talk[0, 9]);
        Skip();
        Assert.StartsWith(Shown, Global.epic_talk[0, 10]);
        Skip();
        // The tutorial end saves tutorial 1 and talk 1 due, and heads to Blue_village.
        Assert.Equal((1, 1, true), (Saved().tutorial, Saved().epic_talk_num, Saved().epic_talk_bool));
        Assert.Equal("Blue_village", Global.next_scene_name.ToString());
        Assert.True(UnityHost.StepUntil(() => SceneManager.GetActiveScene().name == "Loading", 60));
        Scene("Blue_village", PlayerPrefs.GetString("dorothydata_0"));
        // Talk 1 opens in Blue_village with npc_num set to 1.
        Assert.Equal(1, Global.npc_num);
        Assert.True(balloon.activeSelf);
        Assert.StartsWith(Shown, Global.epic_talk[1, 0]);
    }

    [Fact]
    public void Balloon_manager_shows_and_hides_the_panel_for_each_balloon_num()
    {
        // Five bare panels, so the manager is tested alone.
        GameObject[] shown = Enumerable.Range(0, 5).Select(i => Obj("panel_" + i)).ToArray();
        Obj("Balloon_manager", null, typeof(Balloon_manager)).GetComponent<Balloon_manager>().balloon = shown;
        // Reads the panels as a string, panel 0 first.
        Func<string> state = () => string.Concat(shown.Select(p => p.activeSelf ? "1" : "0"));
        UnityHost.Step();
        Assert.Equal("00000", state());
        // A number n > 0 turns on panel n - 1 and leaves the others as they are; 5 after 2 gives
        // 01001, and 0 clears every panel.
        foreach (var (num, expect) in new[] { (3, "00100"), (2, "01000"), (5, "01001"), (4, "01011"), (1, "11011"), (0, "00000") })
        {
            Global.balloon_num = num;
            UnityHost.Step();
            Assert.Equal(expect, state());
        }
    }

    [Fact]
    public void A_warning_shows_the_second_message_after_the_first_and_ok_closes_it()
    {
        LoadTables();
        GameObject warning = Obj("warning");
        GameObject text = Obj("text", warning, typeof(TextMesh), typeof(warning_text));
        GameObject ok = Obj("ok", warning, typeof(BoxCollider2D), typeof(warning_ok));
        warning.SetActive(false);
        foreach (int num in new[] { 0, 1 })
        {
            text.GetComponent<warning_text>().text_num = num;
            // Activating the warning writes message text_num into its TextMesh.
            warning.SetActive(true);
            Assert.Equal(Global.warning_t[num], text.GetComponent<TextMesh>().text);
            // Time is stopped before ok, so the check below shows ok restores it to 1 as well as
            // hiding the warning.
            Time.timeScale = 0;
            UnityHost.Click(ok);
            Assert.False(warning.activeSelf);
            Assert.Equal(1f, Time.timeScale);
        }
    }

    // ----- rules -----

    [Fact]
    public void An_npc_tap_does_nothing_unless_Dorothy_stands_in_its_zone()
    {
        Scene("Blue_village", "{\"tutorial\":1,\"main_q_num\":1,\"main_q_state\":1}");
        GameObject smith = Obj("smith", null, typeof(BoxCollider2D), typeof(npc_col));
        smith.layer = UiLayer;
        UnityHost.Trigger(smith, dorothy);
        // Leaving the zone undoes the entry, so the tap below opens nothing.
        UnityHost.Trigger(smith, dorothy, "Exit");
        UnityHost.Touch(smith, TouchPhase.Began);
        UnityHost.Step(2);
        Assert.Equal(0, Global.balloon_num);
        Assert.False(balloon.activeSelf);
    }

    [Theory]
    [InlineData("{\"main_q_num\":2,\"main_q_state\":1}", "trainer,smith,trainer_e,soilder")]
    [InlineData("{\"main_q_num\":4,\"main_q_state\":0,\"sub_q_num\":[4,1,0,1],\"sub_q_state\":[0,2,1,0]}", "mayor,smith")]
    public void Marks_show_over_npcs_with_a_quest_to_offer_or_hand_in(string character, string marked)
    {
        // No Scene here: only Gm and the marks, all starting hidden, with the slot deciding which
        // ones show.
        PlayerPrefs.SetString("dorothydata_0", character);
        Gm();
        GameObject marks = Obj("bang_manager");
        // Main quest 2 taken marks four NPCs; main quest 4 on offer with the given sub quests
        // marks the mayor and smith.
        foreach (string npc in new[] { "chief", "mayor", "trainer", "smith", "trainer_e", "soilder" }) Hidden(npc, marks);
        marks.AddComponent<npc_bang>();
        UnityHost.Step();
        Assert.Equal(marked, string.Join(",", Enumerable.Range(0, 6).Select(i => marks.transform.GetChild(i)).Where(t => t.gameObject.activeSelf).Select(t => t.name)));
    }

    [Fact]
    public void A_salem_reward_pays_souls_only_and_opens_his_next_quest()
    {
        // Sub quest 0 is done (state 2, progress 4), so Salem's reward is due.
        Scene("Blue_village", "{\"tutorial\":1,\"Soul\":0,\"main_q_num\":1,\"main_q_state\":1,\"sub_q_num\":[1,0,0,0],\"sub_q_state\":[2,0,0,0],\"sub_q_ing\":[4,0,0,0]}");
        Global.npc_num = 2;
        Global.balloon_num = 1;
        UnityHost.Step();
        // The quest talk for npc 2 is opened directly.
        balloon.GetComponent<talk_balloon>().talk_quest(2);
        Assert.True(UnityHost.StepUntil(() => rewardButton.activeSelf, 600));
        UnityHost.Click(rewardButton);
        // Salem's reward has no item, so the item row stays hidden.
        Assert.False(rewardPanel.transform.GetChild(1).gameObject.activeSelf);
        UnityHost.Click(rewardPanel.transform.GetChild(2).gameObject);
        // From 0 souls the slot ends with exactly the row's Quest_soul.
        Assert.Equal(Global.Quest_Salem[1].Quest_soul, Saved().Soul);
        // The sub quest number moves from 1 to 2 and its state and progress reset, which marks the
        // trainer again.
        Assert.Equal(new[] { 2, 0, 0, 0 }, Saved().sub_q_num);
        Assert.Equal(0, Saved().sub_q_state[0]);
        Assert.Equal(0, Saved().sub_q_ing[0]);
        Assert.True(bangs.transform.Find("trainer").gameObject.activeSelf);
    }

    [Fact]
    public void Tutorial_zones_show_their_panel_and_panels_and_the_up_block_clear_themselves()
    {
        GameObject ui = Obj("tutorial_UI");
        for (int i = 0; i < 6; i++) Hidden("ui_" + i, ui, typeof(tutorial_ui));
        GameObject body = Obj("Dorothy", null, typeof(BoxCollider2D));
        GameObject zone = Obj("T_col_2", null, typeof(BoxCollider2D), typeof(tutorial_col));
        zone.GetComponent<tutorial_col>()._tutorial_UI = ui.transform;
        GameObject block = Obj("upblock", null, typeof(tutorial_upblock));
        // Panel 1 is on beforehand; entering zone 2 turns it off and panel 2 on, giving 001000.
        ui.transform.GetChild(1).gameObject.SetActive(true);
        UnityHost.Trigger(zone, body);
        Assert.Equal("001000", string.Concat(Enumerable.Range(0, 6).Select(i => ui.transform.GetChild(i).gameObject.activeSelf ? "1" : "0")));
        // After 160 frames panel 2 has closed itself while the up block is still on; after 100
        // more the block is gone too.
        UnityHost.Step(160);
        Assert.False(ui.transform.GetChild(2).gameObject.activeSelf);
        Assert.True(block.activeSelf);
        UnityHost.Step(100);
        Assert.False(block.activeSelf);
    }
}
