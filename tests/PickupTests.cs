/*
 * Drives potions, the healing spring, soul and item pick-ups, enemy sight, the game-over panel and
 * town arrival end to end. Each test builds only the objects it needs with Obj, Hidden and the
 * static builders, then sets Global state. It then acts through UnityHost touches, triggers,
 * clicks and frame steps, and checks Global values, PlayerPrefs JSON, animation names and audio.
 * Many objects are read back by child position, such as soul_sound at souls child 4 or the stone
 * count at revival 2/1, so reordering the Obj calls in a builder shifts those indices. The
 * die-panel tests share the die, revival and buttons fields, and DiePanel must fill them before
 * any Press or Click.
 */
using GlobalMember;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Potion, healing spring, pick-ups, game-over menu and town arrival.</summary>
public class PickupTests : GameTest
{
    /// <summary>
    /// Tests compare this name before and after a press to tell whether a scene load happened.
    /// </summary>
    static string Scene() { return SceneManager.GetActiveScene().name; }

    /// <summary>
    /// Dorothy's child named "get" is the collider each pick-up test triggers against souls,
    /// stones, drops and enemy sight.
    /// </summary>
    static GameObject Get(GameObject dorothy) { return dorothy.transform.Find("get").gameObject; }

    /// <summary>A count label: TextMesh and the counter, with the shadow label on child 0.</summary>
    static GameObject Label(string name, GameObject parent, System.Type counter)
    {
        GameObject label = Obj(name, parent, typeof(TextMesh));
        // The shadow is created before anything else is added under the label, so it is child 0,
        // which the potion test reads to check that both texts match.
        Obj("shadow", label, typeof(TextMesh), typeof(text_shadow));
        label.AddComponent(counter);
        return label;
    }

    /// <summary>The stage UI's potion button, read by touch_manager, and the potion_num count.</summary>
    static GameObject PotionUi()
    {
        MainCamera();
        GameObject count = Label("potion_num", null, typeof(potion_num));
        GameObject button = Obj("potion", null, typeof(BoxCollider2D));
        // The mask set below, 1 << 5 = 32, selects layer 5 only, so the button has to sit on that
        // layer for the touch to reach it.
        button.layer = 5;
        button.transform.localPosition = new Vector3(6, -3, 0);
        Touch_manager touch = Obj("touch_manager", null, typeof(Touch_manager)).GetComponent<Touch_manager>();
        touch.touchInputMask = 1 << 5;
        // touch_manager gets the count label directly, and the first test checks that label's text
        // after a press.
        touch._potion_num = count;
        touch.button_sound_manager = Obj("button_sound_manager", null, typeof(AudioSource), typeof(button_sound_manager));
        return button;
    }

    /// <summary>effect_manager's pick-up pools: [1] the soul pools with soul_sound on child 4, [3] the stone and
    /// equipment pools with their soul_sound on child 3.</summary>
    static GameObject Effects()
    {
        // Child order here is hit 0, souls 1, die 2, items 3, and Soul, Drop and the audio asserts
        // index by these numbers.
        GameObject effects = Obj("effect_manager");
        Obj("hit", effects);
        GameObject souls = Obj("souls", effects);
        // The four soul pools take indices 0 to 3, which puts soul_sound at index 4.
        foreach (string pool in new[] { "soul_1", "soul_5", "soul_25", "soul_125" }) Obj(pool, souls);
        Obj("soul_sound", souls, typeof(AudioSource), typeof(soul_sound));
        Obj("die", effects);
        GameObject items = Obj("items", effects);
        // reinforce is 0, revival 1 and equipment_manager 2, so Drop's pool argument picks one of
        // these three, and item_sound becomes child 3.
        Obj("reinforce", items); Obj("revival", items); Obj("equipment_manager", items);
        Obj("item_sound", items, typeof(AudioSource), typeof(soul_sound));
        return effects;
    }

    /// <summary>A pooled soul of the given worth; it hides itself on its first enable, as the pool starts.</summary>
    static GameObject Soul(GameObject effects, int worth)
    {
        // GetChild(1).GetChild(1) is the soul_5 pool under souls. The worth comes only from
        // soul_num, so a soul worth 25 or 1 can sit in this pool too.
        GameObject soul = Obj("soul", effects.transform.GetChild(1).GetChild(1).gameObject,
            typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SkeletonAnimation), typeof(soul_effect));
        soul.layer = 19;
        soul.GetComponent<soul_effect>().soul_num = worth;
        return soul;
    }

    /// <summary>A pooled drop in pool 0 (reinforce), 1 (revival) or 2 (equipment_manager), hidden until dropped.</summary>
    static GameObject Drop(GameObject effects, int pool, string name)
    {
        return Hidden(name, effects.transform.GetChild(3).GetChild(pool).gameObject,
            typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(item_get));
    }

    /// <summary>
    /// Builds a fresh T and overwrites its fields from the JSON stored under key, so fields the
    /// JSON lacks keep T's constructor defaults. Tests use it to check what the game saved, such as
    /// Saved&lt;DorothyData&gt;("dorothydata_0").Soul.
    /// </summary>
    static T Saved<T>(string key) where T : new()
    {
        T value = new T();
        JsonUtility.FromJsonOverwrite(PlayerPrefs.GetString(key), value);
        return value;
    }

    // ----- potion and spring -----

    /// <summary>With the given potions left and HP at 10, presses the potion button once.</summary>
    PlayerController PressPotion(int potions, out GameObject button)
    {
        Global.potion_num = potions;
        button = PotionUi();
        PlayerController pc = Dorothy().GetComponent<PlayerController>();
        Global.dorothyData.tutorial = 1;
        // HP starts at 10, so the drink shows as 10 to 40, a 30-point heal.
        pc.Hp = 10;
        // The touch is queued and then handled during the following Step, so both calls are needed
        // before any assert.
        UnityHost.Touch(button, TouchPhase.Began);
        UnityHost.Step();
        return pc;
    }

    [Fact]
    public void The_potion_button_drinks_a_potion_healing_and_counting_down()
    {
        // With 2 potions, one press heals 10 to 40 and counts 2 down to 1, and both the label and
        // its shadow must read "1".
        PlayerController pc = PressPotion(2, out _);
        Assert.Equal(40, pc.Hp);
        Assert.Equal(1, Global.potion_num);
        GameObject count = GameObject.Find("potion_num");
        Assert.Equal("1", count.GetComponent<TextMesh>().text);
        Assert.Equal("1", count.transform.GetChild(0).GetComponent<TextMesh>().text);
        Assert.True(GameObject.Find("button_sound_manager").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void With_no_potion_left_or_when_dead_the_button_does_nothing()
    {
        // With 0 potions the press changes neither HP (still 10) nor the count.
        PlayerController pc = PressPotion(0, out GameObject button);
        Assert.Equal(10, pc.Hp);
        Assert.Equal(0, Global.potion_num);

        // potion_charge refills the count to 3 and oneshot_death sets HP to 0. A press while dead
        // must leave both unchanged, which is why potions are present this time.
        GameObject.Find("potion_num").GetComponent<potion_num>().potion_charge();
        pc.oneshot_death();
        UnityHost.Touch(button, TouchPhase.Began);
        UnityHost.Step();
        Assert.Equal(3, Global.potion_num);
        Assert.Equal(0, pc.Hp);
    }

    static GameObject Spring()
    {
        GameObject spring = Obj("hp_spring", null, typeof(SkeletonAnimation), typeof(AudioSource), typeof(BoxCollider2D), typeof(hp_spring));
        // One frame is stepped after creation so the spring is set up before the test triggers it.
        UnityHost.Step();
        return spring;
    }

    [Fact]
    public void The_spring_heals_fully_and_refills_the_potions_once_per_scene_load()
    {
        Global.potion_num = 1;
        PotionUi();
        GameObject dorothy = Dorothy();
        dorothy.AddComponent<BoxCollider2D>();
        PlayerController pc = dorothy.GetComponent<PlayerController>();
        // HP 5 and SP 1 are both below their maxima, and the potion count is 1, so the full heal
        // and the refill to 3 can be seen.
        pc.Hp = 5; pc.Sp = 1;
        GameObject spring = Spring();
        UnityHost.Trigger(spring, dorothy);
        Assert.Equal(pc.MaxHp, pc.Hp);
        Assert.Equal(pc.MaxSp, pc.Sp);
        Assert.Equal(3, Global.potion_num);
        Assert.Equal("3", GameObject.Find("potion_num").GetComponent<TextMesh>().text);
        SkeletonAnimation anim = spring.GetComponent<SkeletonAnimation>();
        Assert.Equal("drink", anim.AnimationName);
        // Raising the drink event is what starts the spring's sound, as the isPlaying check shows.
        anim.state.RaiseEvent("sound_hp_spring_drink");
        Assert.True(spring.GetComponent<AudioSource>().isPlaying);

        // Using a potion drops the count 3 to 2. A second visit in the same scene load must
        // neither heal (HP stays 5) nor refill (count stays 2).
        GameObject.Find("potion_num").GetComponent<potion_num>().potion_use();
        pc.Hp = 5;
        UnityHost.Trigger(spring, dorothy);
        Assert.Equal(5, pc.Hp);
        Assert.Equal(2, Global.potion_num);
    }

    // ----- pick-ups -----

    [Fact]
    public void A_soul_scatters_flies_to_the_magnet_and_is_added_and_saved_with_a_chime()
    {
        GameObject effects = Effects();
        GameObject dorothy = Dorothy(3);
        GameObject soul = Soul(effects, 5);
        // The soul hides itself on its first enable as the pool starts, so the test enables it
        // again to start the scatter.
        Assert.False(soul.activeSelf);
        soul.SetActive(true);
        // 35 frames let the scatter play out before the magnet is touched, giving a settled
        // starting distance.
        UnityHost.Step(35);
        // The magnet's target is half a unit above Dorothy. Five frames of "Stay" on her "mag"
        // child must close the gap by more than 0.5 and turn the collider into a trigger.
        Vector3 target = dorothy.transform.localPosition + new Vector3(0, 0.5f, 0);
        float before = Vector3.Distance(soul.transform.localPosition, target);
        UnityHost.Trigger(soul, dorothy.transform.Find("mag").gameObject, "Stay");
        UnityHost.Step(5);
        Assert.True(soul.GetComponent<CircleCollider2D>().isTrigger);
        Assert.True(Vector3.Distance(soul.transform.localPosition, target) < before - 0.5f);

        int souls = Global.dorothyData.Soul;
        // Touching "get" adds the soul's worth of 5 to Soul, saves it to dorothydata_0, hides the
        // soul and plays soul_sound at souls child 4.
        UnityHost.Trigger(Get(dorothy), soul);
        Assert.Equal(souls + 5, Global.dorothyData.Soul);
        Assert.Equal(souls + 5, Saved<DorothyData>("dorothydata_0").Soul);
        Assert.False(soul.activeSelf);
        Assert.True(effects.transform.GetChild(1).GetChild(4).GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void A_soul_is_taken_only_once_ready_and_also_while_lying_on_her()
    {
        GameObject effects = Effects();
        GameObject get = Get(Dorothy());
        GameObject soul = Soul(effects, 25);
        soul.SetActive(true);
        int souls = Global.dorothyData.Soul;
        // Right after enabling, neither an Enter nor a Stay takes the soul. After 13 more frames a
        // Stay does, so a soul already lying on her is still collected.
        UnityHost.Trigger(get, soul);
        UnityHost.Trigger(get, soul, "Stay");
        Assert.Equal(souls, Global.dorothyData.Soul);
        Assert.True(soul.activeSelf);
        UnityHost.Step(13);
        UnityHost.Trigger(get, soul, "Stay");
        Assert.Equal(souls + 25, Global.dorothyData.Soul);
        Assert.False(soul.activeSelf);
    }

    [Fact]
    public void An_unpicked_soul_fades_away()
    {
        GameObject soul = Soul(Effects(), 1);
        soul.SetActive(true);
        // After 60 * 4 = 240 frames an uncollected soul is still active, and it must disappear
        // within at most 200 more.
        UnityHost.Step(60 * 4);
        Assert.True(soul.activeSelf);
        Assert.True(UnityHost.StepUntil(() => !soul.activeSelf, 200));
    }

    [Theory]
    [InlineData(0, "reinforce_stone")]
    [InlineData(1, "revival_stone")]
    public void A_stone_is_added_saved_and_rises_away_counted_once(int pool, string name)
    {
        GameObject effects = Effects();
        GameObject get = Get(Dorothy());
        GameObject stone = Drop(effects, pool, name);
        stone.SetActive(true);
        // Both counts are stored before the pick-up. Pool 0 expects reinforce + 1 and pool 1
        // expects revival + 1, which the revival + pool check covers for both rows.
        int reinforce = Global.myItem.reinforce_stone, revival = Global.myItem.revival_stone;
        UnityHost.Trigger(get, stone);
        Assert.Equal(reinforce + (pool == 0 ? 1 : 0), Global.myItem.reinforce_stone);
        Assert.Equal(revival + pool, Global.myItem.revival_stone);
        ItemData saved = Saved<ItemData>("itemdata_0");
        Assert.Equal(Global.myItem.reinforce_stone, saved.reinforce_stone);
        Assert.Equal(Global.myItem.revival_stone, saved.revival_stone);
        // Items child 3 is item_sound, shared by stones and equipment.
        Assert.True(effects.transform.GetChild(3).GetChild(3).GetComponent<AudioSource>().isPlaying);
        float y = stone.transform.localPosition.y;
        UnityHost.Step(20);
        Assert.True(stone.transform.localPosition.y > y);
        // A second touch while the stone rises must not count it again, so the two counts together
        // still rise by exactly 1.
        UnityHost.Trigger(get, stone);
        Assert.Equal(reinforce + revival + 1, Global.myItem.reinforce_stone + Global.myItem.revival_stone);
        // The picked stone's body is kinematic, so it rises on its own and then hides within 60
        // frames.
        Assert.Equal(RigidbodyType2D.Kinematic, stone.GetComponent<Rigidbody2D>().bodyType);
        Assert.True(UnityHost.StepUntil(() => !stone.activeSelf, 60));
    }

    [Fact]
    public void A_rising_pick_up_is_not_taken_up_a_second_time()
    {
        GameObject effects = Effects();
        GameObject stone = Drop(effects, 1, "revival_stone");
        stone.SetActive(true);
        item_get item = stone.GetComponent<item_get>();
        // The first get starts the rise. After 10 frames a second get must not restart it: the
        // next frame still rises exactly 0.02, to 4 decimals, and item_sound has played only once.
        item.get();
        UnityHost.Step(10);
        float y = stone.transform.localPosition.y;
        item.get();
        UnityHost.Step();
        Assert.Equal(y + 0.02f, stone.transform.localPosition.y, 4);
        Assert.Equal(1, effects.transform.GetChild(3).GetChild(3).GetComponent<AudioSource>().playCount);
    }

    [Theory]
    [InlineData(0, 2, "weapondata_0")]
    [InlineData(1, 11, "clothesdata_0")]
    [InlineData(2, 8, "accessorydata_0")]
    public void An_equipment_drop_shows_its_picture_and_is_owned_and_saved(int kind, int num, string key)
    {
        GameObject effects = Effects();
        GameObject get = Get(Dorothy());
        GameObject drop = Drop(effects, 2, "equipment");
        item_get item = drop.GetComponent<item_get>();
        // item_kind picks the weapon, clothes or accessory sprite table and item_num the slot in
        // it. For example, kind 1 with num 11 reads _clothes[11].
        item.item_kind = kind; item.item_num = num;
        Sprite picture = new Sprite();
        (kind == 0 ? item._weapon : kind == 1 ? item._clothes : item._accessory)[num] = picture;
        // The sprite is placed before the drop is enabled, because the enable is what sets the
        // drop's picture.
        drop.SetActive(true);
        Assert.Same(picture, drop.GetComponent<SpriteRenderer>().sprite);
        UnityHost.Trigger(get, drop);
        // The owned-level slot for the dropped index must read 0 after pick-up, both in memory and
        // in the field checked below from that kind's saved JSON.
        int[] owned = kind == 0 ? Global.myWeapon_int : kind == 1 ? Global.myClothes_int : Global.myAccessory_int;
        Assert.Equal(0, owned[num]);
        switch (kind)
        {
            case 0: Assert.Equal(0, Saved<WeaponData>(key).Iron_Sword); break;
            case 1: Assert.Equal(0, Saved<ClothesData>(key).Leather_armor); break;
            case 2: Assert.Equal(0, Saved<AccessoryData>(key).Stone_of_vitality); break;
        }
        Assert.True(UnityHost.StepUntil(() => !drop.activeSelf, 60));
    }

    /// <summary>A rat with its sight collider on child 0; effect_manager, shot_manager, quest and Gm must be there.</summary>
    static GameObject Enemy()
    {
        Obj("shot_manager"); Obj("quest");
        // The rat stays hidden until its sight collider is added as child 0, then one frame runs
        // so it starts in the "idle" state.
        GameObject rat = Hidden("rat", null, typeof(Rigidbody2D), typeof(SkeletonAnimation), typeof(AudioSource), typeof(Enemy_AI));
        Obj("general_see_col", rat, typeof(BoxCollider2D));
        rat.SetActive(true);
        UnityHost.Step();
        return rat;
    }

    [Fact]
    public void An_idle_enemys_sight_alerts_it_once()
    {
        Effects();
        GameObject get = Get(Dorothy());
        GameObject rat = Enemy();
        GameObject sight = rat.transform.GetChild(0).gameObject;
        Assert.Equal("idle", rat.GetComponent<Enemy_AI>().Enemy_state);
        // Touching the idle rat's sight with "get" moves it out of "idle" and hides the sight, so
        // it is only alerted once.
        UnityHost.Trigger(get, sight);
        Assert.NotEqual("idle", rat.GetComponent<Enemy_AI>().Enemy_state);
        Assert.False(sight.activeSelf);
    }

    // ----- the die panel -----

    GameObject die, revival;
    /// <summary>
    /// The buttons are keyed by name and filled by DiePanel. Press and the tests look them up here,
    /// so DiePanel must run first.
    /// </summary>
    readonly System.Collections.Generic.Dictionary<string, GameObject> buttons = new System.Collections.Generic.Dictionary<string, GameObject>();

    /// <summary>The die panel (Balloon_state) with the retry picture on 1/0 and its buttons, the hidden revival panel
    /// with its stone count on 2/1 and its stone button, and Balloon_manager showing the panels.</summary>
    void DiePanel()
    {
        GameObject gm = GameObject.Find("Gm") ?? Gm();
        // Revival panel children are frame 0, text 1 and row 2. Inside row, the icon is 0 and the
        // count label 1, which gives the 2/1 path used by RevivalCount.
        revival = Hidden("revival_balloon");
        Obj("frame", revival);
        Obj("text", revival);
        GameObject row = Obj("row", revival);
        Obj("icon", row);
        Label("revival_stone_num", row, typeof(revival_stone_num));
        die = Obj("die_balloon", null, typeof(Balloon_state));
        Obj("frame", die);
        // Die panel children are frame 0 and retry_row 1, with the retry image at 0 inside it.
        // _image[0] is the picture without a save point and [1] the one with it.
        Obj("retry_image", Obj("retry_row", die), typeof(SpriteRenderer), typeof(die_retry_image))
            .GetComponent<die_retry_image>()._image = new[] { new Sprite(), new Sprite() };
        foreach (string name in new[] { "retry", "worldmap", "revival", "share", "stone", "video" })
        {
            // "stone" goes on the revival panel and the other five on the die panel. Every button
            // gets the same _GM and revival panel references.
            GameObject button = Obj(name, name == "stone" ? revival : die, typeof(BoxCollider2D), typeof(die_balloon));
            button.GetComponent<die_balloon>()._GM = gm;
            button.GetComponent<die_balloon>()._revival_balloon = revival;
            buttons[name] = button;
        }
        // The video button also carries Unity_Ads, which needs the same two references to add a
        // stone and refresh the revival count.
        Unity_Ads ads = buttons["video"].AddComponent<Unity_Ads>();
        ads._GM = gm; ads._revival_balloon = revival;
        // The die panel is entry 3 of the balloon array, between pause_balloon and
        // MiniMap_balloon.
        Obj("Balloon_manager", null, typeof(Balloon_manager)).GetComponent<Balloon_manager>().balloon =
            new[] { Obj("talk_balloon"), Obj("item_balloon"), Obj("pause_balloon"), die, Obj("MiniMap_balloon") };
        UnityHost.Step(2);
    }

    /// <summary>The die panel as death leaves it: open.</summary>
    void OpenDiePanel()
    {
        DiePanel();
        // balloon_num 4 is the value death sets (see PlayerTests), and one frame lets
        // Balloon_manager show the die panel.
        Global.balloon_num = 4;
        UnityHost.Step();
    }

    static void Relay()
    {
        // When a scene named "Loading" loads, a Loading object is created in it so the game can go
        // on to the target scene.
        SceneManager.sceneLoaded += (s, m) => { if (s.name == "Loading") Obj("Loading", null, typeof(Loading)); };
    }

    /// <summary>Clicks a die-panel button, then lets the Loading scene relay.</summary>
    void Press(string name)
    {
        Relay();
        UnityHost.Click(buttons[name]);
        // Three frames cover the click, the load of Loading and the load of the target scene.
        UnityHost.Step(3);
    }

    string RevivalCount() { return revival.transform.GetChild(2).GetChild(1).GetComponent<TextMesh>().text; }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Death_opens_the_die_panel_showing_the_save_point_picture_only_with_a_save_point(bool save)
    {
        // save_bool is set before death, and it picks which retry picture the die panel shows:
        // index 1 with a save point, 0 without.
        Global.save_bool = save;
        GameObject dorothy = Dorothy();
        DiePanel();
        Assert.False(die.activeSelf);
        dorothy.GetComponent<PlayerController>().oneshot_death();
        UnityHost.Step();
        Assert.True(die.activeSelf);
        die_retry_image image = die.transform.GetChild(1).GetChild(0).GetComponent<die_retry_image>();
        Assert.Same(image._image[save ? 1 : 0], image.GetComponent<SpriteRenderer>().sprite);
    }

    [Theory]
    [InlineData(true, 3, "stage_3_2")]
    [InlineData(false, 3, "stage_3_0")]
    [InlineData(false, 5, "stage_4_0")]
    public void Retry_reloads_the_save_point_map_or_else_the_stages_first_map_through_Loading(bool save, int stage, string scene)
    {
        // For stage 3, map 1 and save map 2, a retry with a save point goes to "stage_3_2" and
        // places Dorothy at the save point. Without one it goes to "stage_3_0" at (-4, 5.2). Stage
        // 5 goes to "stage_4_0" at y -2.435.
        OpenDiePanel();
        Global.save_bool = save;
        Global.stage_num = stage;
        Global.map_num = 1;
        Global.save_map_num = 2;
        Global.save_point = new Vector3(7, 1, -0.3f);
        // Potions start at 0 and balloon_num at 4, so the retry can be seen refilling potions to 3
        // and closing the panel to 0.
        Global.potion_num = 0;
        Global.balloon_num = 4;
        Press("retry");
        Assert.Equal(scene, Scene());
        Assert.Equal(save, Global.save_use_bool);
        Assert.Equal(save ? new Vector3(7, 1, -0.3f) : new Vector3(-4, stage == 3 ? 5.2f : -2.435f, -0.3f), Global.dorothy_next);
        Assert.True(Global.map_start_bool);
        Assert.Equal(3, Global.potion_num);
        Assert.Equal(0, Global.balloon_num);
    }

    [Theory]
    [InlineData(0, "Blue_village", 0)]
    [InlineData(1, "Emerald_city", 5)]
    public void Worldmap_goes_to_the_last_town(int town, string scene, int stage)
    {
        OpenDiePanel();
        Global.last_town_num = town;
        Global.stage_num = 3;
        // timeScale is set to 0 first so that the worldmap button visibly restores it to 1.
        Time.timeScale = 0;
        Press("worldmap");
        Assert.Equal(scene, Scene());
        Assert.Equal(stage, Global.stage_num);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Global.map_start_bool);
    }

    [Fact]
    public void Revival_opens_the_revival_panel_with_the_stone_count()
    {
        OpenDiePanel();
        // The count 2 must show on both the label and its shadow once the revival button opens the
        // panel.
        Global.myItem.revival_stone = 2;
        UnityHost.Click(buttons["revival"]);
        Assert.True(revival.activeSelf);
        Assert.Equal("2", RevivalCount());
        Assert.Equal("2", revival.transform.GetChild(2).GetChild(1).GetChild(0).GetComponent<TextMesh>().text);
    }

    [Fact]
    public void Stone_spends_a_revival_stone_and_restarts_the_map()
    {
        OpenDiePanel();
        Global.myItem.revival_stone = 1;
        Global.stage_num = 2;
        Global.map_num = 1;
        Global.save_use_bool = true;
        // The revival panel is opened first, since the stone button sits on it. Spending leaves 0
        // stones, saves 0 to itemdata_0, loads "stage_2_1" for stage 2 map 1 and clears
        // save_use_bool.
        UnityHost.Click(buttons["revival"]);
        Press("stone");
        Assert.Equal("stage_2_1", Scene());
        Assert.Equal(0, Global.myItem.revival_stone);
        Assert.Equal(0, Saved<ItemData>("itemdata_0").revival_stone);
        Assert.False(Global.save_use_bool);
        Assert.True(Global.map_start_bool);
    }

    [Fact]
    public void Stone_with_none_left_does_nothing()
    {
        OpenDiePanel();
        Global.myItem.revival_stone = 0;
        string scene = Scene();
        // The saved item key is deleted first, so its absence afterwards shows that nothing was
        // written.
        PlayerPrefs.DeleteKey("itemdata_0");
        Press("stone");
        Assert.Equal(scene, Scene());
        Assert.False(PlayerPrefs.HasKey("itemdata_0"));
    }

    [Theory]
    [InlineData(ShowResult.Finished, 2)]
    [InlineData(ShowResult.Skipped, 1)]
    [InlineData(ShowResult.Failed, 1)]
    public void Video_adds_a_stone_only_when_the_ad_is_watched_to_the_end(ShowResult result, int stones)
    {
        OpenDiePanel();
        Global.myItem.revival_stone = 1;
        // Deleting the key lets HasKey tell whether this result saved anything.
        // Advertisement.result picks the outcome the click receives.
        PlayerPrefs.DeleteKey("itemdata_0");
        Advertisement.result = result;
        UnityHost.Click(buttons["video"]);
        Assert.Equal(stones, Global.myItem.revival_stone);
        // The revival panel was never opened; a watched ad still updates its count.
        Assert.Equal(stones == 2 ? "2" : "", RevivalCount());
        Assert.Equal(result == ShowResult.Finished, PlayerPrefs.HasKey("itemdata_0"));
        if (stones == 2) Assert.Equal(2, Saved<ItemData>("itemdata_0").revival_stone);
    }

    // ----- town arrival -----

    /// <summary>The talk balloon: eleven children, the text_reader on 1/0/0, the portrait and the menu.</summary>
    static GameObject TalkBalloon()
    {
        GameObject balloon = Obj("talk_balloon");
        // The eleven parts are created first so they take indices 0 to 10. The reader goes into
        // part_1's box, giving the 1/0/0 path, and part_10 is the child the arrival tests check.
        for (int i = 0; i < 11; i++) Obj("part_" + i, balloon);
        GameObject reader = Obj("text", Obj("box", balloon.transform.GetChild(1).gameObject), typeof(TextMesh), typeof(text_reader));
        reader.GetComponent<text_reader>()._skip = Hidden("skip");
        talk_balloon talk = balloon.AddComponent<talk_balloon>();
        talk._illust = Obj("illust", null, typeof(SkeletonAnimation), typeof(Illust));
        talk._select = Obj("select").transform;
        return balloon;
    }

    /// <summary>Arrives in a town holding the given character: the scene's Gm, camera (Camera_init with its BGM)
    /// and talk balloon, then Dorothy placed by map start.</summary>
    static GameObject Town(string town, string character)
    {
        LoadTables();
        // The save JSON for the character is written before the load, so arrival reads the given
        // tutorial, talk and quest fields.
        PlayerPrefs.SetString("dorothydata_0", character);
        Global.map_start_bool = true;
        // dorothy_next and camera_next give the gate spot and the plain camera position. A due
        // talk must move both elsewhere.
        Global.dorothy_next = new Vector3(-4, -2.05f, -0.3f);
        Global.camera_next = new Vector3(0, 0, -10);
        // The handler is subscribed before LoadNow, so the town's objects, including Camera_init
        // with its three BGM clips and the talk balloon, exist as the scene loads.
        SceneManager.sceneLoaded += (s, m) =>
        {
            Gm();
            GameObject cam = MainCamera();
            cam.AddComponent<AudioSource>();
            cam.AddComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake>();
            Camera_init init = cam.AddComponent<Camera_init>();
            init.BGM = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
            init._talk_balloon = TalkBalloon();
        };
        UnityHost.LoadNow(town);
        GameObject dorothy = Dorothy();
        // Three frames after creating Dorothy let map start place her and the camera and open any
        // due talk.
        UnityHost.Step(3);
        return dorothy;
    }

    /// <summary>
    /// Each row gives the town, the save JSON, the expected npc_num, Dorothy's x and y, the
    /// camera's x and y, and the town number recorded. For example, Blue_village with epic talk 0
    /// expects npc 0, with Dorothy and the camera both at x 11.96.
    /// </summary>
    [Theory]
    [InlineData("Blue_village", "{\"tutorial\":1,\"epic_talk_bool\":true,\"epic_talk_num\":0}", 0, 11.96f, -2.05f, 11.96f, 0f, 0)]
    [InlineData("Emerald_city", "{\"tutorial\":1,\"epic_talk_num\":3,\"main_q_state\":1}", 7, -0.88f, -2.05f, 0f, 0f, 1)]
    [InlineData("Emerald_city", "{\"tutorial\":1,\"epic_talk_num\":5,\"main_q_num\":4}", 5, 21.9f, 1.15f, 21.9f, 2.5f, 1)]
    public void Arriving_in_a_town_places_camera_and_Dorothy_opens_the_due_talk_and_records_the_town(
        string town, string character, int npc, float x, float y, float cx, float cy, int town_num)
    {
        GameObject dorothy = Town(town, character);
        Assert.Equal(new Vector3(x, y, -0.3f), dorothy.transform.localPosition);
        Assert.Equal(new Vector3(cx, cy, -10), Camera.main.transform.localPosition);
        Assert.Equal(1, Global.balloon_num);
        Assert.Equal(npc, Global.npc_num);
        GameObject balloon = GameObject.Find("talk_balloon");
        // With a talk open, part_10 of the balloon is hidden and the reader's text is not empty,
        // and balloon_num is 1.
        Assert.False(balloon.transform.GetChild(10).gameObject.activeSelf);
        Assert.NotEmpty(balloon.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<TextMesh>().text);
        Assert.Equal(town_num, PlayerPrefs.GetInt("last_town_num_0"));
        Assert.Equal(town_num, Global.last_town_num);
    }

    [Fact]
    public void With_no_talk_due_she_arrives_at_the_gate_and_no_talk_opens()
    {
        // With sound off, the camera's BGM volume must be 0 on arrival.
        Global.soundbool = false;
        // The stored last town is 1 before arriving in Blue_village, and the test expects
        // Global.last_town_num to be 0 after.
        PlayerPrefs.SetInt("last_town_num_0", 1);
        GameObject dorothy = Town("Blue_village", "{\"tutorial\":1,\"main_q_num\":2,\"main_q_state\":1}");
        Assert.Equal(new Vector3(-4, -2.05f, -0.3f), dorothy.transform.localPosition);
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.localPosition);
        Assert.Equal(0, Global.balloon_num);
        Assert.True(GameObject.Find("talk_balloon").transform.GetChild(10).gameObject.activeSelf);
        Assert.Equal(0, Global.last_town_num);
        Assert.Equal(0f, Camera.main.GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void The_smithy_and_its_end_switch_the_town_BGM()
    {
        Town("Blue_village", "{\"tutorial\":1,\"main_q_state\":1}");
        GameObject cam = Camera.main.gameObject;
        Camera_init init = cam.GetComponent<Camera_init>();
        // Weapon kind 0 and one reinforce stone are set before the click. Smith menu children are
        // menu 0, a 1, b 2 and no_stone 3.
        Global.item_kind = 0;
        Global.myItem.reinforce_stone = 1;
        GameObject smith = Obj("smith_menu"), menu = Obj("menu", smith);
        Obj("a", smith); Obj("b", smith); Obj("no_stone", smith);
        item_reinforce reinforce = Obj("reinforce", menu, typeof(BoxCollider2D), typeof(item_reinforce)).GetComponent<item_reinforce>();
        reinforce._camera = cam;
        reinforce._reinforce = Hidden("reinforce_play");
        // Opening the reinforce play switches the camera's BGM to clip 1 and plays it.
        UnityHost.Click(reinforce.gameObject);
        Assert.Same(init.BGM[1], init.audio_s.clip);
        Assert.True(init.audio_s.isPlaying);

        GameObject result = Obj("result", reinforce._reinforce);
        GameObject yes = Obj("reinforce_yes", Obj("warning", result), typeof(BoxCollider2D), typeof(warning_ok));
        yes.GetComponent<warning_ok>()._camera = cam;
        // Confirming the result's warning switches the BGM back to clip 0.
        UnityHost.Click(yes);
        Assert.Same(init.BGM[0], init.audio_s.clip);
    }
}
