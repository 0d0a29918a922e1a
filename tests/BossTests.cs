// Bosses: the fight cycle driven by Spine events, damage and death with drops, quest and door, the Oz chain,
// the room title, the skill backgrounds, the sound setting, then the grab and the champion's wave.
using Com.LuisPedroFonseca.ProCamera2D;
using Spine.Unity;
using UnityEngine;
using Xunit;

/// <summary>
/// Scene builds the shared room and pools, and Boss adds and wires one boss under the room. Each
/// test then drives the fight by raising Spine events, firing triggers and stepping frames, and
/// asserts on animation names, pool counts, positions and Global data.
/// </summary>
public class BossTests : GameTest
{
    /// <summary>
    /// The pool at index k under shots holds shotCounts[k] shots of shotKinds[k], so both arrays
    /// keep the same order and length (18). Tests reach pools by index: 0 for the scarecrow shot,
    /// 14 for the fire rain, 17 for the meteor.
    /// </summary>
    static readonly string[] shotKinds = { "0_scarecrow_shot", "1_ironman_shot", "2_oz1_shot", "3_oz2_shot", "4_queenbee_shot",
        "5_crow_windcutter", "6_champion_fire", "7_monkeyking_shot", "8_witch_west_shot", "9_witch_west_fog", "10_witch_west_poisonland",
        "11_witch_west_powershot", "12_witch_north_fireball", "13_witch_north_firepillar", "14_witch_north_firerain",
        "15_witch_north_firebom", "16_witch_north_firerain_boom", "17_witch_north_meteo" };
    static readonly int[] shotCounts = { 4, 4, 4, 4, 4, 4, 4, 4, 10, 4, 4, 20, 5, 4, 8, 4, 4, 1 };
    /// <summary>
    /// Added after wolf_dark and crow_wind, so map children 2, 3 and 4 are the fire back, meteor
    /// back and meteor boom the tests read.
    /// </summary>
    static readonly string[] backKinds = { "2_fire_back", "3_meteo_back", "4_meteo_boom" };

    GameObject dorothy, room, door, quest, spark, portal, gm;
    Transform shots, effects, sounds, map;
    /// <summary>
    /// Dorothy's PlayerController, read for Hp, ATK, Def and facing.
    /// </summary>
    PlayerController pc;

    /// <summary>The boss room as a stage holds it: Dorothy, the Gm with its cinematic, the bar, door, quest list,
    /// effect and drop pools, the shot pools by kind, the sound pool and the map patterns.</summary>
    void Scene(float dorothyX = 0)
    {
        dorothy = Dorothy(dorothyX);
        dorothy.tag = "Player";
        // Dorothy's child 0 is what Hit pairs with a boss hit box, and child 2 is what attack and
        // grab triggers pair with a boss attack box.
        dorothy.transform.GetChild(0).gameObject.layer = 25;
        pc = dorothy.GetComponent<PlayerController>();
        // PlayerState.Instance is static, so every scene resets it to Idle with full Hp before a
        // boss acts.
        pc.Hp = pc.MaxHp;
        PlayerState.Instance.State = State.Idle;
        gm = GameObject.Find("Gm");
        // The scarecrow test expects this cinematic to be playing when the boss appears; the first
        // Oz stage expects it not to be.
        gm.AddComponent<cinematic_manager>().Cinematics = Obj("cinematics", null, typeof(ProCamera2DCinematics)).GetComponent<ProCamera2DCinematics>();
        Obj("boss_hp", null, typeof(Boss_hp));
        spark = Hidden("white_spark");
        portal = Hidden("portal");
        door = Obj("door", null, typeof(SkeletonAnimation), typeof(AudioSource), typeof(boss_room_door));
        quest = Obj("quest_manager");
        for (int i = 0; i < 5; i++) Obj("line", quest, typeof(TextMesh));
        quest.AddComponent<quest_manager>();

        // effect_manager children are unused 0, soul_manager 1, hit_effect 2 and drop_manager 3;
        // the tests count active objects at these indices.
        GameObject e = Obj("effect_manager");
        Obj("unused", e);
        GameObject souls = Obj("soul_manager", e);
        // Four soul groups of 20 hidden souls; a scarecrow death is expected to show 4 souls in
        // group 2.
        for (int k = 0; k < 4; k++) { GameObject g = Obj("soul_" + k, souls); for (int i = 0; i < 20; i++) Hidden("soul", g); }
        GameObject hits = Obj("hit_effect", e);
        for (int i = 0; i < 10; i++) Obj("hit", hits, typeof(SkeletonAnimation), typeof(AudioSource), typeof(effect_end));
        GameObject drops = Obj("drop_manager", e);
        GameObject stones = Obj("stone_manager", drops);
        // Five stones; a normal death is expected to show 1–2, an owned drop 2–4, and a boss
        // without drop data exactly 1.
        for (int i = 0; i < 5; i++) Hidden("stone", stones);
        GameObject revival = Obj("revival_manager", drops);
        for (int i = 0; i < 3; i++) Hidden("revival", revival);
        GameObject equip = Obj("equipment_manager", drops);
        // Three item drops, each with Rigidbody2D, SpriteRenderer and item_get.
        for (int i = 0; i < 3; i++) Hidden("item", equip, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(item_get));
        Obj("soul_sound", drops);
        effects = e.transform;

        shots = Obj("boss_shot_manager").transform;
        for (int k = 0; k < shotKinds.Length; k++)
        {
            GameObject g = Obj(shotKinds[k], shots.gameObject);
            // The kinds that hide on their first enable start active; the others wait inactive.
            bool selfHiding = k == 3 || k == 9 || k == 13 || k == 15 || k == 16;
            // Each kind gets its count of shots, created active or hidden by the rule above.
            for (int i = 0; i < shotCounts[k]; i++)
                if (selfHiding) Obj("shot", g, typeof(SkeletonAnimation), typeof(Enemy_shot));
                else Hidden("shot", g, typeof(SkeletonAnimation), typeof(Enemy_shot));
        }

        sounds = Obj("sound_manager").transform;
        // Three sound sources, each with clips named clip_0 to clip_9, so the tests can tell by
        // name which clip a source took; successive sound events are expected to use sources 0, 1
        // and 2 in turn.
        for (int i = 0; i < 3; i++)
        {
            boss_sound s = Obj("boss_sound", sounds.gameObject, typeof(AudioSource), typeof(boss_sound)).GetComponent<boss_sound>();
            for (int c = 0; c < 10; c++) s._sound[c] = new AudioClip { name = "clip_" + c };
        }

        map = Obj("boss_map_pattern").transform;
        Hidden("wolf_dark", map.gameObject); Hidden("crow_wind", map.gameObject);
        foreach (string m in backKinds) Obj(m, map.gameObject, typeof(SkeletonAnimation), typeof(Boss_skill_back));
        // Bosses and later extras go under boss_room in creation order; in the Oz test epic is
        // child 3.
        room = Obj("boss_room");
        UnityHost.Step();
    }

    /// <summary>A boss under the room: hit box, attack box and two more children; its fields wired as the scene does.</summary>
    Boss_AI Boss(string name, float x, bool active = true)
    {
        // Created hidden so every field is wired before the boss first enables. Children are hit
        // box 0, attack box 1, shadow 2 and light 3; a dead boss is expected to hide all four.
        GameObject b = Hidden(name, room);
        b.tag = "boss";
        b.transform.localPosition = new Vector3(x, -2, 0);
        Obj("monster_hit_box", b, typeof(BoxCollider2D), typeof(Boss_hitbox));
        Obj("monster_attack_box", b, typeof(BoxCollider2D), typeof(monster_attackbox));
        Obj("shadow", b); Obj("light", b);
        b.AddComponent<Rigidbody2D>();
        b.AddComponent<SkeletonAnimation>();
        Boss_AI ai = b.AddComponent<Boss_AI>();
        // The bar is found by name, so Scene must run first.
        ai._Dorothy = dorothy; ai.Hp_bar = GameObject.Find("boss_hp"); ai._white_spark = spark; ai._GM = gm;
        ai._quest = quest; ai._door = door; ai._portal = portal;
        ai._boss_shot_manager = shots; ai._effect_manager = effects; ai._boss_map_pattern = map; ai._sound_manager = sounds;
        // With active false the boss stays hidden, for a test that enables it later or moves it
        // before enabling.
        if (active) { b.SetActive(true); UnityHost.Step(); }
        return ai;
    }

    static string Anim(Boss_AI ai) { return ai.skeletonAnimation.AnimationName; }
    static void Raise(Boss_AI ai, string e) { ai.skeletonAnimation.state.RaiseEvent(e); }
    /// <summary>
    /// Counts only direct children that are themselves active.
    /// </summary>
    static int ActiveIn(Transform group) { int n = 0; foreach (Transform t in group) if (t.gameObject.activeSelf) n++; return n; }

    /// <summary>One cycle after the appear pose, then the pattern drawn for the distance.</summary>
    static void NextCycle(Boss_AI ai, string endEvent = "event_end")
    {
        // The end event must return the boss to idle at once; the 65 steps let the wait pass so
        // the next pattern has started when the test reads the animation.
        Raise(ai, endEvent);
        Assert.Equal("idle", Anim(ai));
        UnityHost.Step(65);
    }

    /// <summary>
    /// Compares within 1e-4 in distance and prints both vectors on failure.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 1e-4f, expected + " != " + actual); }

    /// <summary>
    /// Pairs the boss hit box with Dorothy's child 0; each such hit is expected to cost the boss
    /// pc.ATK.
    /// </summary>
    void Hit(Boss_AI ai) { UnityHost.Trigger(ai.transform.GetChild(0).gameObject, dorothy.transform.GetChild(0).gameObject); }

    [Fact]
    public void Scarecrow_AppearsWaitsShootsFromAfarAndWalksInToStrikeNearby()
    {
        Scene(0);
        Boss_AI ai = Boss("scarecrow", 8);
        Assert.Equal(800, ai.Hp);
        Assert.True(gm.GetComponent<cinematic_manager>().Cinematics.IsPlaying);
        ai.appear();
        Assert.Equal("appear", Anim(ai));

        NextCycle(ai, "appear_end");
        Assert.Equal(1.1f, ai.skeletonAnimation.timeScale);
        Assert.Equal("attack_3", Anim(ai));
        Assert.Equal(1f, ai.transform.localScale.x);
        Raise(ai, "scarecrow_shot");
        Transform pool = shots.GetChild(0);
        Assert.Equal(1, ActiveIn(pool));
        float x = pool.GetChild(0).localPosition.x;
        // The shot spawns just inside the boss's x of 8 and must move more than 0.5 to the left
        // within 10 steps.
        Assert.InRange(x, 7.8f, 7.99f);
        UnityHost.Step(10);
        Assert.True(pool.GetChild(0).localPosition.x < x - 0.5f);

        // 1.5 units from the boss at 8, close enough that the next cycle picks a strike.
        dorothy.transform.localPosition = new Vector3(6.5f, 0, 0);
        NextCycle(ai);
        string attack = Anim(ai);
        Assert.Contains(attack, new[] { "attack_1", "attack_2" });
        // attack_1 sets ATK 15 and walks at 6, attack_2 sets 20 and walks at 4; the walk starts
        // with its move event and stops at move_end.
        Assert.Equal(attack == "attack_1" ? 15 : 20, ai.ATK);
        Raise(ai, "scarecrow_" + attack + "_move_start");
        UnityHost.Step();
        Assert.Equal(attack == "attack_1" ? 6f : 4f, -ai.GetComponent<Rigidbody2D>().velocity.x, 3);
        Raise(ai, "move_end");
        UnityHost.Step();
        Assert.Equal(0f, ai.GetComponent<Rigidbody2D>().velocity.x);

        float hp = pc.Hp;
        UnityHost.Trigger(dorothy.transform.GetChild(2).gameObject, ai.transform.GetChild(1).gameObject);
        // Damage is ATK less Def, at least 1; with ATK 15 and Def 20 the hit would still cost 1.
        Assert.Equal(hp - Mathf.Max(1, ai.ATK - pc.Def), pc.Hp);
    }

    [Fact]
    public void WeaponHitsShortenTheBar_AtZeroTheBossDropsCompletesTheQuestSlowsTimeAndOpensTheDoor()
    {
        Scene(0);
        // Main quest 0 in state 1, so this kill should complete it.
        GlobalMember.Global.dorothyData.main_q_num = 0;
        GlobalMember.Global.dorothyData.main_q_state = 1;
        Boss_AI ai = Boss("scarecrow", 2);
        Boss_hp bar = ai.Hp_bar.GetComponent<Boss_hp>();

        Hit(ai);
        Assert.Equal(800 - pc.ATK, ai.Hp);
        // The bar's x scale is Hp / 800; with an ATK of 100 it would read 700 / 800 = 0.875.
        Assert.Equal((800f - pc.ATK) / 800f, bar.transform.localScale.x, 4);
        Assert.Equal(1, ActiveIn(effects.GetChild(2)));

        // Hp equal to one hit's damage, so the next hit lands exactly on 0.
        ai.Hp = pc.ATK;
        Hit(ai);
        Assert.Equal(0, ai.Hp);
        Assert.Equal(0f, bar.transform.localScale.x);
        Assert.Equal("die", Anim(ai));
        // Time runs at 0.3 from the death until die_end restores 1.
        Assert.Equal(0.3f, Time.timeScale);
        Assert.True(spark.activeSelf);
        for (int i = 0; i < 4; i++) Assert.False(ai.transform.GetChild(i).gameObject.activeSelf);
        Assert.Equal(4, ActiveIn(effects.GetChild(1).GetChild(2)));
        Assert.InRange(ActiveIn(effects.GetChild(3).GetChild(0)), 1, 2);
        item_get item = effects.GetChild(3).GetChild(2).GetChild(0).GetComponent<item_get>();
        Assert.True(item.gameObject.activeSelf);
        // The scarecrow's drop is expected as item kind 2, number 9.
        Assert.Equal((2, 9), (item.item_kind, item.item_num));
        Assert.Equal(2, GlobalMember.Global.dorothyData.main_q_state);
        Assert.True(quest.transform.GetChild(0).gameObject.activeSelf);
        Assert.Contains("\"main_q_state\":2", PlayerPrefs.GetString("dorothydata_" + GlobalMember.Global.datanum));

        Raise(ai, "die_end");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(ai.gameObject.activeSelf);
        Assert.Equal("open", door.GetComponent<SkeletonAnimation>().AnimationName);
        Assert.True(door.GetComponent<AudioSource>().isPlaying);
        // The door's own end event hides it.
        door.GetComponent<SkeletonAnimation>().state.RaiseEvent("event_end");
        Assert.False(door.activeSelf);
    }

    [Fact]
    public void OzStagesHandOnToEachOther_TheLastOpensTheDoorAndThePortal()
    {
        Scene(0);
        GlobalMember.Global.dorothyData.main_q_num = 4;
        GlobalMember.Global.dorothyData.main_q_state = 1;
        Boss_AI oz1 = Boss("oz_1", 3);
        // oz_2 and oz_3 start hidden; each is expected to be shown by the previous stage's die-end
        // event.
        Boss_AI oz2 = Boss("oz_2", 0, false);
        Boss_AI oz3 = Boss("oz_3", 0, false);
        Hidden("epic", room);
        Assert.Equal(-1f, oz1.transform.localScale.x);
        Assert.False(gm.GetComponent<cinematic_manager>().Cinematics.IsPlaying);

        oz1.Hp = 1; Hit(oz1);
        Raise(oz1, "oz1_die_end");
        Assert.False(oz1.gameObject.activeSelf);
        Assert.True(oz2.gameObject.activeSelf);
        // oz_2 appears at oz_1's x of 3 with y -2.79, and its Hp 2500 and ATK 100 are expected
        // after one step.
        Near(new Vector3(3, -2.79f, 0), oz2.transform.localPosition);
        UnityHost.Step();
        Assert.Equal((2500, 100), (oz2.Hp, oz2.ATK));
        Assert.True(gm.GetComponent<cinematic_manager>().Cinematics.IsPlaying);

        oz2.Hp = 1; Hit(oz2);
        Raise(oz2, "oz2_die_end");
        Assert.True(oz3.gameObject.activeSelf);
        // oz_3 sits 0.35 above that y.
        Assert.Equal(-2.79f + 0.35f, oz3.transform.localPosition.y, 4);
        UnityHost.Step();
        // The quest stays in state 1 until the last stage dies.
        Assert.Equal(1, GlobalMember.Global.dorothyData.main_q_state);

        oz3.Hp = 1; Hit(oz3);
        Assert.Equal(2, GlobalMember.Global.dorothyData.main_q_state);
        Raise(oz3, "oz3_die_end");
        Assert.Equal("open", door.GetComponent<SkeletonAnimation>().AnimationName);
        Assert.True(portal.activeSelf);
        // epic stays hidden throughout.
        Assert.False(room.transform.GetChild(3).gameObject.activeSelf);
    }

    [Theory]
    [InlineData(2, "Boss 1")]
    [InlineData(6, "Boss 4")]
    public void RoomNameShowsTheStagesBossSkippingTheTown(int stage, string title)
    {
        LoadTables();
        // Stage 2 is expected to show "Boss 1" and stage 6 "Boss 4"; the text and its shadow must
        // match after three steps.
        GlobalMember.Global.stage_num = stage;
        GameObject name = Obj("boss_room_name", null, typeof(TextMesh));
        GameObject shadow = Obj("shadow", name, typeof(TextMesh), typeof(text_shadow));
        name.AddComponent<Boss_room_name>();
        UnityHost.Step(3);
        Assert.Equal(title, name.GetComponent<TextMesh>().text);
        Assert.Equal(title, shadow.GetComponent<TextMesh>().text);
    }

    [Fact]
    public void SkillBackgroundHidesAtLoad_TheWitchBarrageShowsItThenPutsItAway()
    {
        Scene(0);
        Transform back = map.GetChild(2), meteo = map.GetChild(3);
        // The fire back starts hidden, and the meteor objects are expected at their set positions
        // from load.
        Assert.False(back.gameObject.activeSelf);
        Near(new Vector3(0, -1.3f, 0.4f), meteo.localPosition);
        Near(new Vector3(0, 0, 0.3f), map.GetChild(4).localPosition);

        Boss_AI ai = Boss("witch_north", 6);
        // At 850 Hp the witch is expected to open with attack_5.
        ai.Hp = 850;
        NextCycle(ai, "appear_end");
        Assert.Equal("attack_5", Anim(ai));
        Raise(ai, "witch_north_attack_5_shot");
        // The barrage shows the back looping "animation", hides the boss's light (child 3) and
        // launches one fire rain shot; after 230 steps the back is hidden and the light shown
        // again.
        Assert.True(back.gameObject.activeSelf);
        Assert.Equal("animation", back.GetComponent<SkeletonAnimation>().AnimationName);
        Assert.True(back.GetComponent<SkeletonAnimation>().state.GetCurrent(0).Loop);
        Assert.False(ai.transform.GetChild(3).gameObject.activeSelf);
        Assert.Equal(1, ActiveIn(shots.GetChild(14)));
        UnityHost.Step(230);
        Assert.False(back.gameObject.activeSelf);
        Assert.True(ai.transform.GetChild(3).gameObject.activeSelf);
    }

    [Fact]
    public void BossSoundsPlayOnlyWhileSoundIsOn()
    {
        Scene(0);
        Boss_AI ai = Boss("scarecrow", 8);
        Raise(ai, "sound_scarecrow_step");
        Raise(ai, "sound_scarecrow_attack");
        AudioSource first = sounds.GetChild(0).GetComponent<AudioSource>(), second = sounds.GetChild(1).GetComponent<AudioSource>();
        Assert.True(first.isPlaying && second.isPlaying);
        Assert.Equal(("clip_0", "clip_1"), (first.clip.name, second.clip.name));

        // With sound off the third source still receives clip_5 but must not play; objects made
        // afterwards are expected to stay silent too, and the door opens without sound.
        GlobalMember.Global.soundbool = false;
        Raise(ai, "sound_scarecrow_die");
        AudioSource third = sounds.GetChild(2).GetComponent<AudioSource>();
        Assert.Equal("clip_5", third.clip.name);
        Assert.False(third.isPlaying);
        AudioSource bgm = Obj("bgm", null, typeof(AudioSource), typeof(bs)).GetComponent<AudioSource>();
        Assert.Equal(0f, bgm.volume);
        GameObject button = Obj("button", null, typeof(AudioSource), typeof(BoxCollider2D), typeof(es));
        UnityHost.Click(button);
        Assert.False(button.GetComponent<AudioSource>().isPlaying);
        door.GetComponent<boss_room_door>().open();
        Assert.False(door.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void KalidahGrabHoldsDorothyBesideIt()
    {
        Scene(0);
        Boss_AI ai = Boss("kalidah", 1.5f);
        GameObject box = ai.transform.GetChild(1).gameObject;
        // Tagged grab so contact with this box grabs instead of striking.
        box.tag = "grab";
        float hp = pc.Hp;
        UnityHost.Trigger(dorothy.transform.GetChild(2).gameObject, box);
        // Triggers in both directions; the grab state, her position (-0.5, -1.5) with the boss at
        // x 1.5, an unchanged Hp and a halted boss are all expected.
        UnityHost.Trigger(box, dorothy.transform.GetChild(2).gameObject);
        Assert.Equal(State.grab, PlayerState.Instance.State);
        Near(new Vector3(-0.5f, -1.5f, 0), dorothy.transform.localPosition);
        Assert.Equal(hp, pc.Hp);
        Assert.Equal("attack_2_ing", Anim(ai));
        Assert.Equal(0f, ai.MoveSpeed);
    }

    [Fact]
    public void ChampionsLastAttackIsForcedBelowNinetyPercentAndWavesTheScreen()
    {
        Scene(0);
        Boss_AI ai = Boss("champion", 3);
        GameObject screen = Obj("wave", null, typeof(Waver));
        screen.transform.localPosition = new Vector3(0, 1, -10);
        ai._Waver = screen;
        // 899 sits just below the threshold the test name gives, forcing attack_6 with ATK 200 on
        // the first cycle.
        ai.Hp = 899;
        NextCycle(ai, "appear_end");
        Assert.Equal("attack_6", Anim(ai));
        Assert.Equal(200, ai.ATK);

        Raise(ai, "sound_champion_attack_6");
        UnityHost.Step(2);
        // Within two steps the screen must have moved off y = 1, and after 60 more it must be back
        // at (0, 1, -10).
        Assert.NotEqual(1f, screen.transform.localPosition.y);
        UnityHost.Step(60);
        Near(new Vector3(0, 1, -10), screen.transform.localPosition);
    }

    [Fact]
    public void ScarecrowUltimateIsForcedOnceBelowHalf_DroppingTwoObjectsAboveDorothy()
    {
        // Dorothy starts at x = 1 so the drop points can be checked against her.
        Scene(1);
        Boss_AI ai = Boss("scarecrow", 8);
        GameObject left = Hidden("ultimate_left", room), right = Hidden("ultimate_right", room);
        // 399 is just below half of the 800 Hp, forcing attack_4.
        ai.Hp = 399;
        NextCycle(ai, "appear_end");
        Assert.Equal("attack_4", Anim(ai));
        UnityHost.Step(40);
        Assert.True(left.activeSelf && right.activeSelf);
        // The two objects appear at height 3, two units either side of her: 1 - 2 = -1 and 1 + 2 =
        // 3.
        Near(new Vector3(-1, 3, 0), left.transform.localPosition);
        Near(new Vector3(3, 3, 0), right.transform.localPosition);
    }

    [Fact]
    public void AnOwnedDropBecomesAnExtraStone()
    {
        Scene(0);
        // With these two entries at 0 the test expects no item to drop and 2–4 stones instead of
        // 1–2.
        GlobalMember.Global.myAccessory_int[9] = 0;
        GlobalMember.Global.myClothes_int[4] = 0;
        Boss_AI ai = Boss("scarecrow", 2);
        ai.Hp = 1; Hit(ai);
        Assert.Equal(0, ActiveIn(effects.GetChild(3).GetChild(2)));
        Assert.InRange(ActiveIn(effects.GetChild(3).GetChild(0)), 2, 4);
    }

    [Fact]
    public void ABossWithoutDropDataDropsNoItemAndNoStandInStone()
    {
        Scene(0);
        Boss_AI ai = Boss("blackwolf", 2);
        ai.Hp = 1; Hit(ai);
        Assert.Equal(0, ActiveIn(effects.GetChild(3).GetChild(2)));
        // Blackwolf has no drop data: no item, and exactly one stone.
        Assert.Equal(1, ActiveIn(effects.GetChild(3).GetChild(0)));
    }

    [Fact]
    public void BigcrowDivingPastDorothyInOneStepClimbsBack_KilledMidFlightItStops()
    {
        Scene(0);
        Boss_AI ai = Boss("bigcrow", 4, false);
        // Moved to (4, 3) while hidden, then enabled, so it starts above her.
        ai.transform.localPosition = new Vector3(4, 3, 0);
        ai.gameObject.SetActive(true);
        UnityHost.Step();
        // The pattern is started by name; after 62 steps the crow must be diving.
        ai.StartCoroutine("pattern_8");
        UnityHost.Step(62);
        Assert.Equal("attack_1", Anim(ai));
        Assert.True(ai.GetComponent<Rigidbody2D>().velocity.y < 0);
        // One physics step takes it from above her height to 0.3 below.
        ai.transform.localPosition = new Vector3(2, dorothy.transform.localPosition.y - 0.3f, 0);
        UnityHost.Step(2);
        // Within two steps it must be climbing again.
        Assert.True(ai.GetComponent<Rigidbody2D>().velocity.y > 0);
        ai.Hp = 1; Hit(ai);
        UnityHost.Step();
        // A kill mid-flight must leave it fully stopped after one step.
        Assert.Equal(Vector2.zero, ai.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void WitchNorthBelowEightyPercentDropsTheMeteorAndStops()
    {
        Scene(0);
        Boss_AI ai = Boss("witch_north", 6);
        // 799 Hp forces attack_5 and then attack_6_finish, which shows the single meteor shot
        // (pool 17) and the meteor back; after meteor_end and 120 steps the witch is idle again.
        ai.Hp = 799;
        NextCycle(ai, "appear_end");
        Assert.Equal("attack_5", Anim(ai));
        NextCycle(ai);
        Assert.Equal("attack_6_finish", Anim(ai));
        Assert.True(shots.GetChild(17).GetChild(0).gameObject.activeSelf);
        Assert.True(map.GetChild(3).gameObject.activeSelf);
        Raise(ai, "meteor_end");
        UnityHost.Step(120);
        Assert.Equal("idle", Anim(ai));
    }

    [Fact]
    public void LionUltimateCountsDownItsDashesThenEnds()
    {
        Scene(0);
        Boss_AI ai = Boss("lion", 6);
        // At 1000 Hp the lion is expected to start its ultimate with attack_4_ready.
        ai.Hp = 1000;
        NextCycle(ai, "appear_end");
        Assert.Equal("attack_4_ready", Anim(ai));
        // Each of the first three lion_ultimate_end events starts another dash, facing opposite to
        // HorizontalMotion; the fourth ends the ultimate.
        for (int i = 0; i < 3; i++)
        {
            Raise(ai, "lion_ultimate_end");
            Assert.Equal("attack_4", Anim(ai));
            Assert.Equal(-ai.HorizontalMotion, ai.transform.localScale.x);
        }
        Raise(ai, "lion_ultimate_end");
        Assert.Equal("attack_4_end", Anim(ai));
    }

    [Fact]
    public void BlackwolfReappearsBehindDorothyOnHerFacingSide()
    {
        Scene(0);
        Boss_AI ai = Boss("blackwolf", 6);
        // reserve_Hor -1 sets her facing; the wolf is then expected at (2.5, -2) with scale 1 and
        // MoveSpeed 20.
        pc.reserve_Hor = -1;
        Raise(ai, "bosswolf_attack_4_move_start");
        Near(new Vector3(2.5f, -2, 0), ai.transform.localPosition);
        Assert.Equal(1f, ai.transform.localScale.x);
        Assert.Equal(20f, ai.MoveSpeed);
    }
}
