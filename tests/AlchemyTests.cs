/*
 * Exercises the alchemy flow end to end: Build assembles the inventory screen and the alchemy game
 * from bare GameObjects and wires every component field, and the tests then act only through
 * UnityHost clicks, trigger calls and frame steps. Open selects a tab and a slot before pressing
 * the alchemy button, Pour holds the play button while souls enter the kettle trigger, and Finish
 * holds it again until the result panel shows. Each test calls LoadTables and Build first, then
 * sets the Global levels and calls load_data_trans on the Gm's item_data before Open, so the
 * opened item shows those levels. Assertions read labels, probability fields, Global data and
 * saved PlayerPrefs strings, reaching objects by child index, so the child order Build creates is
 * part of what the tests rely on.
 */
using System;
using GlobalMember;
using Spine.Unity;
using UnityEngine;
using Xunit;

/// <summary>Raise an accessory or the potion by alchemy. The souls reach the kettle as the physics would report them.</summary>
public class AlchemyTests : GameTest
{
    /// <summary>
    /// Filled by Build; the tests read components and children of these objects after each step, so
    /// all must be set before any test acts.
    /// </summary>
    GameObject dorothy, camera, screen, grid, alchemy_button, max_balloon, root, play, kettle, select, perfect, plus, probability,
        mix_num, soul_num, tutorial, result, success, fail, potion_label, decide;
    Transform tabs, images, souls;

    /// <summary>
    /// Gives the label a "shadow" child with its own TextMesh and text_shadow before the given
    /// component is added, so the child already exists when that component initializes.
    /// </summary>
    static GameObject Label(string name, GameObject parent, Type type)
    {
        GameObject label = Obj(name, parent, typeof(TextMesh));
        Obj("shadow", label, typeof(TextMesh), typeof(text_shadow));
        label.AddComponent(type);
        return label;
    }

    /// <summary>
    /// The local x is set before the component is added, so the component first sees the object
    /// already at its place on the bar.
    /// </summary>
    static GameObject At(string name, GameObject parent, float x, Type type)
    {
        GameObject go = Obj(name, parent);
        go.transform.localPosition = new Vector3(x, 0, 0);
        go.AddComponent(type);
        return go;
    }

    /// <summary>Dorothy, the Gm, the camera, the "alchemy" screen (tabs, grid, info panel, shortage balloon) and the alchemy game.</summary>
    void Build(int soul)
    {
        dorothy = Dorothy();
        Global.dorothyData.tutorial = 1;
        // The soul balance the gate checks and each pour draws down; every test passes its own
        // amount.
        Global.dorothyData.Soul = soul;
        camera = Obj("Main Camera", null, typeof(AudioSource), typeof(Camera_init));
        // Three clips so BGM[2] exists; the first test expects the camera's AudioSource to hold
        // that clip once the game opens.
        camera.GetComponent<Camera_init>().BGM = new[] { new AudioClip(), new AudioClip(), new AudioClip() };

        screen = Obj("alchemy");
        tabs = Obj("tabs", screen).transform;
        grid = Obj("item_inven", screen);
        GameObject panel = Obj("item_infor", screen);
        // The screen's child order is tabs 0, grid 1, info panel 2, shortage 3; the gate theory
        // reads the panel and the shortage balloon by those indices.
        GameObject shortage = Hidden("shortage", screen);
        // Twenty-five slots, each with its level label as child 0; the tests read that label on
        // slot 0 for the potion and slot 1 for the accessory to see the raised level.
        for (int i = 0; i < 25; i++)
        {
            GameObject slot = Obj("slot" + i, grid, typeof(SpriteRenderer), typeof(Dorothy_inven), typeof(BoxCollider2D));
            Dorothy_inven inven = slot.GetComponent<Dorothy_inven>();
            inven._item_infor = panel;
            for (int k = 0; k < 20; k++) { inven.Sword[k] = inven.cloth[k] = inven.accessory[k] = inven.other[k] = new Sprite(); }
            Label("buildup", slot, typeof(item_buildup));
        }
        // The cursor comes after the slots, so slot i stays at child index i; item_manager is
        // added only once all of them exist.
        Obj("cursor", grid);
        grid.AddComponent<item_manager>();
        // Tab order fixes the indices Open takes: 2 is the accessory tab and 3 the item tab, which
        // holds the potion.
        foreach (string name in new[] { "sword", "clothes", "accessary", "item" })
        {
            Dorothy_inven_kind tab = Obj(name, tabs.gameObject, typeof(BoxCollider2D), typeof(Dorothy_inven_kind)).GetComponent<Dorothy_inven_kind>();
            tab._item_inven = grid;
            tab._item_infor = panel;
        }
        Obj("tab_cursor", tabs.gameObject);
        // The four lines come first, so the alchemy button is the panel's fifth child.
        for (int i = 0; i < 4; i++) Obj("line" + i, panel);
        alchemy_button = Obj("alchemy", panel, typeof(BoxCollider2D), typeof(item_alchemy));
        max_balloon = Hidden("max_balloon");
        // Parented to nothing; the decide manager is given it, and a won potion roll is expected
        // to set it to the new level.
        potion_label = Label("potion_buildup", null, typeof(potion_buildup));

        root = Obj("alchemy_game");
        images = Obj("item_manager", root).transform;
        // Each icon holds its image as child 0 and a plus label as child 1; the first test expects
        // "+1" on the second icon.
        for (int i = 0; i < 2; i++)
        {
            GameObject icon = Obj("item" + i, images.gameObject);
            Obj("image", icon, typeof(SpriteRenderer), typeof(alchemy_item_image));
            Label("plus", icon, typeof(reinforce_plus));
        }
        probability = Label("probability", root, typeof(alchemy_probability));
        GameObject bar = Obj("bar", root);
        // The select bar starts at x = -2.28, the origin the pour assertions and the ToMark count
        // measure from.
        GameObject black_bar = At("bar_black", bar, -1.14f, typeof(alchemy_bar_black));
        select = Obj("bar_select", bar);
        select.transform.localPosition = new Vector3(-2.28f, 0, 0);
        perfect = At("bar_perfect", bar, 0, typeof(alchemy_bar_perfect));
        // A child of the select bar, so it moves with the bar, and it is given the perfect mark's
        // transform.
        plus = Label("plus_probability", select, typeof(alchemy_plus_probability));
        plus.GetComponent<alchemy_plus_probability>()._bar_perfect = perfect.transform;
        select.AddComponent<alchemy_bar_select>();
        mix_num = Label("mix_num", root, typeof(reinforce_smelting_num));
        soul_num = Label("soul_num", root, typeof(alchemy_soul_num));
        GameObject black = Obj("black", root);
        GameObject beaker = Obj("beaker", root, typeof(alchemy_beaker));
        GameObject liquids = Obj("liquid_manager", root);
        for (int i = 0; i < 6; i++) Obj("liquid" + i, liquids, typeof(SkeletonAnimation), typeof(AudioSource), typeof(alchemy_liquid));
        liquids.AddComponent<alchemy_liquid_manager>();
        souls = Obj("soul_manager", root, typeof(alchemy_soul_manager)).transform;
        // Fifty souls tagged alchemy_soul; Pour uses children 0 to n-1, so no pour can exceed 50,
        // and the failed-roll test pours all of them.
        for (int i = 0; i < 50; i++)
        {
            GameObject s = Obj("soul" + i, souls.gameObject, typeof(Rigidbody2D), typeof(CircleCollider2D));
            s.tag = "alchemy_soul";
        }
        // Children of play are black_button 0, pour 1 and finish 2: Pour waits for child 0 to go
        // inactive, and the tests watch 1 and 2 to see the pour button give way to finish.
        play = Obj("play", root, typeof(BoxCollider2D));
        alchemy_black_button button = Obj("black_button", play, typeof(SpriteRenderer), typeof(alchemy_black_button)).GetComponent<alchemy_black_button>();
        Obj("pour", play); Obj("finish", play);
        alchemy_play p = play.AddComponent<alchemy_play>();
        p._beaker = beaker; p._mix_num = mix_num; p._liquid_manager = liquids;
        button._bar_select = select; button._bar_black = black_bar; button._plus_probability = plus; button._bar_perfect = perfect;
        button._probability = probability; button._soul_manager = souls.gameObject; button._black = black;
        kettle = Obj("kettle", root, typeof(BoxCollider2D), typeof(alchemy_kettle));
        // A trigger collider, since Pour reports each soul entering it through UnityHost.Trigger
        // rather than by contact.
        kettle.GetComponent<BoxCollider2D>().isTrigger = true;
        alchemy_kettle k2 = kettle.GetComponent<alchemy_kettle>();
        k2._bar_select = select; k2._bar_black = black_bar; k2._liquid_manager = liquids; k2._plus_probability = plus; k2._soul_num = soul_num;
        // Found by name, so a Gm object must already exist; the tests reach its item_data the same
        // way.
        k2._GM = GameObject.Find("Gm");
        // The result's children are titles 0 (deco 0, title 1, title_shadow 2) and the image 1
        // with its plus label 0, the paths the tests read the title and the new level from.
        result = Hidden("result", root);
        GameObject titles = Obj("titles", result);
        Obj("deco", titles, typeof(SpriteRenderer), typeof(alchemy_result_title)).GetComponent<alchemy_result_title>().image = new[] { new Sprite(), new Sprite() };
        Obj("title", titles, typeof(TextMesh), typeof(alchemy_result_title));
        Obj("title_shadow", titles, typeof(TextMesh), typeof(alchemy_result_title));
        GameObject result_image = Obj("image", result, typeof(SpriteRenderer), typeof(alchemy_item_image));
        Label("plus", result_image, typeof(reinforce_plus));
        success = Hidden("success", root);
        fail = Hidden("fail", root);
        tutorial = Hidden("tutorial", root);
        decide = Obj("decide_manager", root, typeof(AudioSource), typeof(alchemy_decide_manager));
        alchemy_decide_manager d = decide.GetComponent<alchemy_decide_manager>();
        d._result = result.transform; d._probability = probability; d._white = Hidden("white", root); d._success = success; d._fail = fail;
        d._GM = GameObject.Find("Gm"); d._item_manager = grid; d._potion_buildup = potion_label;
        // Two clips; after a failed roll the AudioSource is expected to hold the second.
        d._sound = new[] { new AudioClip(), new AudioClip() };
        liquids.GetComponent<alchemy_liquid_manager>()._decide_manager = decide;

        item_alchemy gate = alchemy_button.GetComponent<item_alchemy>();
        gate._alchemy = root; gate._camera = camera; gate._max_balloon = max_balloon;
        // alchemy_manager is added last, once every object it is given exists, and one frame step
        // runs before any test acts.
        alchemy_manager m = root.AddComponent<alchemy_manager>();
        m._item_manager = images; m._probability = probability; m._plus_probability = plus; m._mix_num = mix_num; m._soul_num = soul_num;
        m._black = black; m._play_button = play; m._black_button = button.gameObject; m._alchemy_tutorial = tutorial;
        UnityHost.Step();
    }

    /// <summary>Picks a tab and a grid slot as the player does, then presses the alchemy button.</summary>
    void Open(int tab, int slot)
    {
        // Order matters: the tab picks the kind, the slot picks the item, and only then does the
        // alchemy button open the game; the final step lets that opening run.
        UnityHost.Click(tabs.GetChild(tab).gameObject);
        UnityHost.Click(grid.transform.GetChild(slot).gameObject);
        UnityHost.Click(alchemy_button);
        UnityHost.Step();
    }

    static string Text(GameObject go) { return go.GetComponent<TextMesh>().text; }
    float Chance() { return probability.GetComponent<alchemy_probability>().probability; }
    float Bonus() { return plus.GetComponent<alchemy_plus_probability>().plus_probability; }

    /// <summary>Souls needed to bring the select bar onto the perfect mark (0.0912 a soul from its start).</summary>
    int ToMark() { return (int)Math.Round((perfect.transform.localPosition.x + 2.28f) / 0.0912f); }

    /// <summary>Presses the pour button, lets n souls fall into the kettle, releases and waits out the fade.</summary>
    void Pour(int n, bool wait = true)
    {
        // The button stays held while n souls are reported into the kettle, then is released. With
        // wait the pour must end within 300 steps, judged by black_button turning inactive, or the
        // assertion fails; wait false lets a test read the state before that.
        UnityHost.MouseDown(play);
        for (int i = 0; i < n; i++) UnityHost.Trigger(kettle, souls.GetChild(i).gameObject);
        UnityHost.MouseUp(play);
        if (wait) Assert.True(UnityHost.StepUntil(() => !play.transform.GetChild(0).gameObject.activeSelf, 300));
    }

    void Finish()
    {
        // Pressing play once the pours are spent starts the roll; the result panel must appear
        // within 300 steps.
        UnityHost.MouseDown(play);
        Assert.True(UnityHost.StepUntil(() => result.activeSelf, 300));
    }

    [Fact]
    public void Job_an_accessory_is_raised_by_two_perfect_pours_and_the_player_takes_the_new_level()
    {
        LoadTables();
        Build(1200);
        // Level 1 Orcs_serum, equipped in the first accessory slot; load_data_trans runs after
        // these are set so the screen shows them.
        Global.myAccessory.Orcs_serum = 1;
        Global.myEquip.Accessory_1 = 4;
        GameObject.Find("Gm").GetComponent<item_data>().load_data_trans();

        Open(2, 1);
        // Slot 1 of the accessory tab is expected to resolve to item number 4.
        Assert.Equal(4, Global.item_num);
        Assert.True(root.activeSelf);
        Assert.Same(camera.GetComponent<Camera_init>().BGM[2], camera.GetComponent<AudioSource>().clip);
        // Level 1 allows two pours, one more than the level, counting down to "1" after the first.
        Assert.Equal("2", Text(mix_num));
        Assert.Equal("+1", Text(images.GetChild(1).GetChild(1).gameObject));
        Assert.True(tutorial.activeSelf);

        // ToMark converts the perfect mark's x into a soul count at 0.0912 per soul from -2.28; a
        // mark at x = 0 gives Round(2.28 / 0.0912) = 25.
        int n = ToMark();
        Pour(n, wait: false);
        // Each soul costs 10, so n = 25 would leave 1200 - 250 = 950; the balance is saved at
        // once, as the check on dorothydata_0 shows.
        Assert.Equal(1200 - 10 * n, Global.dorothyData.Soul);
        Assert.Equal(-2.28f + 0.0912f * n, select.transform.localPosition.x, 3);
        // "+35%" is the level 1 bonus for a perfect pour, the same value the bonus theory lists.
        Assert.Equal("+35%", Text(plus));
        Assert.Equal("1", Text(mix_num));
        Assert.Contains("\"Soul\":" + (1200 - 10 * n), PlayerPrefs.GetString("dorothydata_0"));
        // After the fade the bonus has joined the chance, the select bar is back at -2.28 and soul
        // 0 is active again for the next pour.
        Assert.True(UnityHost.StepUntil(() => !play.transform.GetChild(0).gameObject.activeSelf, 300));
        Assert.Equal("35%", Text(probability));
        Assert.Equal(-2.28f, select.transform.localPosition.x, 3);
        Assert.True(souls.GetChild(0).gameObject.activeSelf);

        // Two perfect pours give 2 × 35 = 70; with the pours spent the pour child hides and finish
        // shows.
        Pour(ToMark());
        Assert.Equal(70f, Chance());
        Assert.False(play.transform.GetChild(1).gameObject.activeSelf);
        Assert.True(play.transform.GetChild(2).gameObject.activeSelf);

        PlayerController pc = dorothy.GetComponent<PlayerController>();
        // Hp is lowered first so the check after the raise can tell that Hp was restored to MaxHp.
        pc.Hp = 1;
        UnityEngine.Random.InitState(4); // the 31st draw, the roll, is 663: under 700
        Finish();
        Assert.Equal(2, Global.myAccessory.Orcs_serum);
        // The accessory save uses a space after the colon, unlike the dorothydata string checked
        // earlier.
        Assert.Contains("\"Orcs_serum\": 2", PlayerPrefs.GetString("accessorydata_0"));
        Assert.True(pc.Hp > 1 && pc.Hp == pc.MaxHp); // re-applied in full
        Assert.True(success.activeSelf);
        // etc_text[50] is the success title; the failure test expects etc_text[81].
        Assert.Equal(Global.etc_text[50], Text(result.transform.GetChild(0).GetChild(1).gameObject));
        Assert.Equal("+2", Text(result.transform.GetChild(1).GetChild(0).gameObject));
        Assert.Equal("+2", Text(grid.transform.GetChild(1).GetChild(0).gameObject));
    }

    [Theory]
    [InlineData(5, 99999, "max")]
    [InlineData(2, 1499, "short")]
    [InlineData(2, 1500, "open")]
    public void The_gate_needs_level_plus_one_times_500_souls_and_refuses_past_level_4(int level, int soul, string shown)
    {
        // Worked cases: level 2 needs (2 + 1) × 500 = 1500, so 1499 shows the shortage balloon and
        // 1500 opens; level 5 shows the max balloon whatever the balance.
        LoadTables();
        Build(soul);
        Global.myAccessory.Witchs_Soul = level;
        GameObject.Find("Gm").GetComponent<item_data>().load_data_trans();
        Open(2, 0);
        Assert.Equal(shown == "max", max_balloon.activeSelf);
        Assert.Equal(shown == "short", screen.transform.GetChild(3).gameObject.activeSelf);
        Assert.Equal(shown == "open", root.activeSelf);
        // In every case the info panel is closed by the button press.
        Assert.False(screen.transform.GetChild(2).gameObject.activeSelf);
    }

    [Theory]
    [InlineData(0, 80f)]
    [InlineData(1, 35f)]
    [InlineData(2, 20f)]
    [InlineData(3, 12.5f)]
    [InlineData(4, 8f)]
    public void Each_perfect_pour_adds_the_full_bonus_of_the_level(int level, float bonus)
    {
        LoadTables();
        // 2500 souls cover the most pours any row needs, five at level 4.
        Build(2500);
        Global.myItem.potion = level;
        GameObject.Find("Gm").GetComponent<item_data>().load_data_trans();
        Open(3, 0);
        // level + 1 pours, the whole mix count; the chance grows by the full bonus each time, so
        // level 3 reads 12.5, 25, 37.5 and 50.
        for (int i = 0; i <= level; i++)
        {
            Pour(ToMark());
            Assert.Equal(bonus * (i + 1), Chance(), 3);
        }
        Assert.True(play.transform.GetChild(2).gameObject.activeSelf);
    }

    [Theory]
    [InlineData(-6)]
    [InlineData(6)]
    public void Short_of_the_mark_the_bonus_is_proportional_and_past_it_nothing(int off)
    {
        LoadTables();
        // Level 0, where a perfect pour is worth 80. Below the mark the bonus scales as 80 × n /
        // 50, so 19 souls would give 30.4; beyond the mark it is 0.
        Build(500);
        Open(3, 0);
        int n = ToMark() + off;
        Pour(n, wait: false);
        // The bonus is read before the fade; the chance only after it, once the bonus has been
        // added.
        Assert.Equal(off < 0 ? 80f * n / 50 : 0f, Bonus(), 3);
        Assert.True(UnityHost.StepUntil(() => !play.transform.GetChild(0).gameObject.activeSelf, 300));
        Assert.Equal(off < 0 ? 80f * n / 50 : 0f, Chance(), 3);
    }

    [Fact]
    public void A_failed_roll_keeps_the_level_and_shows_the_failure_title()
    {
        LoadTables();
        // Since the mark plus six still fits within the 50 souls, all 50 lie past the mark: the
        // pour adds nothing, the chance stays 0 and the roll fails without seeding Random. 500
        // souls pay exactly 50 × 10.
        Build(500);
        Open(3, 0);
        Pour(50);
        Finish();
        Assert.Equal(0, Global.myItem.potion);
        Assert.Contains("\"potion\": 0", PlayerPrefs.GetString("itemdata_0"));
        Assert.True(fail.activeSelf);
        Assert.False(success.activeSelf);
        Assert.Equal(Global.etc_text[81], Text(result.transform.GetChild(0).GetChild(1).gameObject));
        // The failure title is also expected in pure red.
        Assert.Equal(new Color(1, 0, 0), result.transform.GetChild(0).GetChild(1).GetComponent<TextMesh>().color);
        Assert.Same(decide.GetComponent<alchemy_decide_manager>()._sound[1], decide.GetComponent<AudioSource>().clip);
    }

    [Fact]
    public void A_won_potion_roll_saves_the_new_level_under_itemdata()
    {
        LoadTables();
        Build(2000);
        Global.myItem.potion = 3;
        GameObject.Find("Gm").GetComponent<item_data>().load_data_trans();
        Open(3, 0);
        // Four empty pours spend the level 3 mix count without adding chance; trans then adds 100
        // so the roll cannot fail.
        for (int i = 0; i < 4; i++) Pour(0);
        probability.GetComponent<alchemy_probability>().trans(100f);
        Finish();
        Assert.Equal(4, Global.myItem.potion);
        Assert.Contains("\"potion\": 4", PlayerPrefs.GetString("itemdata_0"));
        // The new level must reach all three labels: the potion label, the grid slot and the
        // result image.
        Assert.Equal("+4", Text(potion_label));
        Assert.Equal("+4", Text(grid.transform.GetChild(0).GetChild(0).gameObject));
        Assert.Equal("+4", Text(result.transform.GetChild(1).GetChild(0).gameObject));
    }

    [Fact]
    public void The_chance_is_capped_at_100()
    {
        LoadTables();
        Build(500);
        Open(3, 0);
        // trans adds to the chance: 80 + 80 = 160, held at 100 and shown as "100%".
        probability.GetComponent<alchemy_probability>().trans(80f);
        probability.GetComponent<alchemy_probability>().trans(80f);
        Assert.Equal(100f, Chance());
        Assert.Equal("100%", Text(probability));
    }

    [Fact]
    public void The_tutorial_shows_only_the_first_time()
    {
        LoadTables();
        Build(1000);
        Open(3, 0);
        Assert.True(tutorial.activeSelf);
        // The first open stores alchemy_tutorial = 1; the second open must find it and leave the
        // tutorial hidden.
        Assert.Equal(1, PlayerPrefs.GetInt("alchemy_tutorial"));
        tutorial.SetActive(false);
        // Both are closed by hand so the second Open can be seen reopening the game.
        root.SetActive(false);
        Open(3, 0);
        Assert.True(root.activeSelf);
        Assert.False(tutorial.activeSelf);
    }
}
