// Enemies: patrol, alert, combat patterns, shots, damage, death, drops and the kill count of sub-quests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GlobalMember;
using Spine.Unity;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds the objects it needs with Obj and Hidden, moves time on with UnityHost.Step,
/// fires collider contacts with UnityHost.Trigger and skeleton events with Raise, then reads
/// animation names, Enemy_AI state, pool counts and the shared Global data. Dorothy stands at the
/// origin unless a test moves her, so an enemy's x is also its distance from her.
/// </summary>
public class EnemyTests : GameTest
{
    /// <summary>
    /// Set by Stage; tests that never call Stage leave them null and build their own objects.
    /// </summary>
    GameObject dorothy, shots, effects, quest;

    /// <summary>
    /// Weapon, Guard and Body are found by child index 0, 1 and 2 of the player object, so they
    /// depend on the child order Dorothy() creates; Sees picks child 4 the same way.
    /// </summary>
    GameObject Weapon { get { return dorothy.transform.GetChild(0).gameObject; } }
    GameObject Guard { get { return dorothy.transform.GetChild(1).gameObject; } }
    GameObject Body { get { return dorothy.transform.GetChild(2).gameObject; } }
    /// <summary>
    /// The damage tests compare Pc.Hp before and after a contact and use Pc.ATK to work out the
    /// expected enemy HP.
    /// </summary>
    PlayerController Pc { get { return dorothy.GetComponent<PlayerController>(); } }

    /// <summary>A stage as enemies need it, all at the origin: Dorothy, the quest
    /// tracker, the four shot pools (4 inactive shots each) and the effect pools (die 7, souls 4x20 + sound, hit 10,
    /// reinforce 5, revival 3, equipment 3, sound).</summary>
    void Stage()
    {
        dorothy = Dorothy();
        quest = Obj("quest");
        for (int i = 0; i < 5; i++) Obj("line_" + i, quest, typeof(TextMesh));
        quest.AddComponent<quest_manager>();
        shots = Obj("shot_manager");
        // The four pools sit under the shot manager in this order, so child 0 holds corn shots and
        // child 1 stones, as the corn and goblin tests index them; each shot is created hidden
        // with its own hit box child.
        foreach (string kind in new[] { "0_corn", "1_stone", "2_bubble", "3_arrow" })
        {
            GameObject pool = Obj(kind, shots);
            for (int i = 0; i < 4; i++)
            {
                GameObject shot = Hidden("shot", pool, typeof(SkeletonAnimation), typeof(Enemy_shot));
                Obj("shot_hit_box", shot, typeof(BoxCollider2D), typeof(shot_hit_box));
            }
        }
        effects = Obj("effect_manager");
        // The tests index the effect roots by position: 0 is the death pool, 1 the souls, 2 the
        // hit pool and 3 the items.
        Pool(Obj("die_pool", effects), 7, "die", false, typeof(AudioSource), typeof(SkeletonAnimation), typeof(effect_end));
        GameObject souls = Obj("souls", effects);
        // The coin pools are made in ascending value, so soul child i holds coins worth 1, 5, 25
        // and 125 for i = 0 to 3, and soul_sound comes after them at index 4; the soul test reads
        // the four counts in this order.
        foreach (int value in new[] { 1, 5, 25, 125 })
            foreach (GameObject coin in Pool(Obj("soul_" + value, souls), 20, "soul", false, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SkeletonAnimation), typeof(soul_effect)))
                coin.GetComponent<soul_effect>().soul_num = value;
        Obj("soul_sound", souls, typeof(AudioSource), typeof(soul_sound));
        Pool(Obj("hit_pool", effects), 10, "hit", false, typeof(AudioSource), typeof(SkeletonAnimation), typeof(effect_end));
        GameObject items = Obj("items", effects);
        // Under items, index 0 holds reinforce stones, 1 revival stones and 2 equipment; these
        // three pools are created hidden, unlike the effect pools above.
        Pool(Obj("reinforce_pool", items), 5, "reinforce_stone", true, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(item_get));
        Pool(Obj("revival_pool", items), 3, "revival_stone", true, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(item_get));
        Pool(Obj("equipment_manager", items), 3, "equipment", true, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(item_get));
        Obj("soul_sound", items, typeof(AudioSource), typeof(soul_sound));
        // One frame is stepped once everything exists, before any enemy is made.
        UnityHost.Step();
    }

    /// <summary>
    /// Builds n children named name under parent, using Hidden when hidden is true and Obj
    /// otherwise, and returns them in creation order so callers can set fields per object, as the
    /// soul coins do.
    /// </summary>
    static List<GameObject> Pool(GameObject parent, int n, string name, bool hidden, params Type[] components)
    {
        return Enumerable.Range(0, n).Select(i => hidden ? Hidden(name, parent, components) : Obj(name, parent, components)).ToList();
    }

    /// <summary>An enemy as a stage holds it: body, skeleton, audio; child 0 the sight collider, then its hit and
    /// attack boxes (and a shield box).</summary>
    static GameObject Enemy(string name, float x, bool shield = false)
    {
        // The enemy is made hidden and activated only after its boxes and Enemy_AI are attached,
        // followed by one frame. Tests choose the enemy kind through the name alone, such as
        // "rat", "goblin_stone" or "worrior_shield".
        GameObject e = Hidden(name, null, typeof(Rigidbody2D), typeof(SkeletonAnimation), typeof(AudioSource));
        e.transform.localPosition = new Vector3(x, 0, 0);
        Obj("general_see_col", e, typeof(BoxCollider2D));
        Obj("monster_hit_box", e, typeof(BoxCollider2D), typeof(monster_hitbox));
        Obj("monster_attack_box", e, typeof(BoxCollider2D), typeof(monster_attackbox));
        if (shield) Obj("monster_shield_box", e, typeof(BoxCollider2D), typeof(monster_shield_box));
        e.AddComponent<Enemy_AI>();
        e.SetActive(true);
        UnityHost.Step();
        return e;
    }

    static Enemy_AI Ai(GameObject e) { return e.GetComponent<Enemy_AI>(); }
    static string Anim(GameObject go) { return go.GetComponent<SkeletonAnimation>().AnimationName; }
    static void Raise(GameObject go, string name) { go.GetComponent<SkeletonAnimation>().state.RaiseEvent(name); }
    static GameObject Child(GameObject go, string name) { return go.transform.Find(name).gameObject; }
    /// <summary>
    /// Counts only the direct children of a pool whose own active flag is set, so a pool's count
    /// after a kill is the number of effects or drops it handed out.
    /// </summary>
    static int Active(Transform pool) { return pool.Cast<Transform>().Count(t => t.gameObject.activeSelf); }

    /// <summary>Dorothy's pick-up trigger touches the enemy's sight collider.</summary>
    void Sees(GameObject e) { UnityHost.Trigger(dorothy.transform.GetChild(4).gameObject, e.transform.GetChild(0).gameObject); }
    /// <summary>
    /// The weapon entering the hit box deals Pc.ATK damage, as the struck-rat test checks with 50 -
    /// Pc.ATK.
    /// </summary>
    void Strike(GameObject e) { UnityHost.Trigger(Child(e, "monster_hit_box"), Weapon); }
    /// <summary>
    /// Setting HP to 1 first lets a single strike finish the enemy, so each Kill call gives one
    /// death for the drop and quest tests.
    /// </summary>
    void Kill(GameObject e) { Ai(e).HP = 1; Strike(e); }

    [Fact]
    public void Rat_patrols_until_it_sees_Dorothy_then_chases_attacks_and_turns_back()
    {
        Stage();
        GameObject rat = Enemy("rat", 3);
        Rigidbody2D body = rat.GetComponent<Rigidbody2D>();
        // One frame after spawning, the rat at x = 3 patrols toward -x at 1.2.
        UnityHost.Step();
        Assert.Equal("walk", Anim(rat));
        Assert.Equal(-1.2f, body.velocity.x, 3);
        // After 100 frames it stands idle; 90 more frames turn it round to walk at +1.2 with its x
        // scale flipped to -1.
        UnityHost.Step(100);
        Assert.Equal("idle", Anim(rat));
        UnityHost.Step(90);
        Assert.Equal(1.2f, body.velocity.x, 3);
        Assert.Equal(-1f, rat.transform.localScale.x);

        // Being seen switches the sight collider child off, and the next frame puts the rat into
        // chase at speed 2 toward Dorothy.
        Sees(rat);
        Assert.False(rat.transform.GetChild(0).gameObject.activeSelf);
        UnityHost.Step();
        Assert.Equal("chase", Ai(rat).Enemy_state);
        Assert.Equal(-2f, body.velocity.x, 3);

        // At x = 0.5 the rat is within its attack reach, so the following frame switches both
        // state and animation to attack.
        rat.transform.localPosition = new Vector3(0.5f, 0, 0);
        UnityHost.Step();
        Assert.Equal("attack", Ai(rat).Enemy_state);
        Assert.Equal("attack", Anim(rat));
        // The move-start event starts the lunge at 2.2, and while it lasts the attack box touching
        // Dorothy's body takes some of her Hp.
        Raise(rat, "rat_attack_move_start");
        UnityHost.Step();
        Assert.Equal(-2.2f, body.velocity.x, 3);
        float hp = Pc.Hp;
        UnityHost.Trigger(Body, Child(rat, "monster_attack_box"));
        Assert.True(Pc.Hp < hp);
        // move_end ends the lunge; with the rat set back at x = 3, event_end returns it to idle,
        // and within 60 frames it chases again.
        Raise(rat, "move_end");
        rat.transform.localPosition = new Vector3(3, 0, 0);
        Raise(rat, "event_end");
        Assert.Equal("idle", Anim(rat));
        Assert.True(UnityHost.StepUntil(() => Ai(rat).Enemy_state == "chase", 60));
    }

    [Fact]
    public void Goblin_stone_throws_a_pooled_stone_that_flies_at_Dorothy_and_ends_on_the_floor_or_on_her()
    {
        Stage();
        GameObject goblin = Enemy("goblin_stone", 5);
        // Seeing the stone goblin puts it straight into attack without a frame being stepped.
        Sees(goblin);
        Assert.Equal("attack", Ai(goblin).Enemy_state);
        Assert.Equal("attack", Anim(goblin));

        // The goblin_shot event takes the first stone of pool 1, sets its damage to 29 and starts
        // it just in front of the goblin at x = 5, between 4.6 and 4.8.
        Raise(goblin, "goblin_shot");
        GameObject stone = shots.transform.GetChild(1).GetChild(0).gameObject;
        Assert.True(stone.activeSelf);
        Assert.Equal(29, stone.GetComponent<Enemy_shot>().Damage);
        Assert.InRange(stone.transform.localPosition.x, 4.6f, 4.8f);
        // After 10 frames the stone is past x = 4 and above y = 0.6, so it flies toward Dorothy on
        // a rising path.
        UnityHost.Step(10);
        Assert.True(stone.transform.localPosition.x < 4f);
        Assert.True(stone.transform.localPosition.y > 0.6f);
        // A contact with a plain floor collider deactivates the stone, which puts it back in the
        // pool.
        UnityHost.Trigger(Child(stone, "shot_hit_box"), Obj("floor", null, typeof(BoxCollider2D)));
        Assert.False(stone.activeSelf);

        // The next throw takes the same pooled stone again; this time its hit box meets Dorothy's
        // body, costing her Hp and deactivating the stone.
        Raise(goblin, "goblin_shot");
        Assert.True(stone.activeSelf);
        float hp = Pc.Hp;
        UnityHost.Trigger(Body, Child(stone, "shot_hit_box"));
        Assert.True(Pc.Hp < hp);
        Assert.False(stone.activeSelf);

        // After its throw the goblin rests 2.4 s before it draws its next pattern.
        Raise(goblin, "event_end");
        UnityHost.Step(120);
        Assert.Equal("idle", Anim(goblin));
        Assert.True(UnityHost.StepUntil(() => Anim(goblin) == "attack", 40));
    }

    [Fact]
    public void Shield_warrior_blocks_hits_from_the_front_and_takes_them_from_behind()
    {
        Stage();
        // The warrior at x = 2 faces Dorothy at the origin, so its HorizontalMotion is -1 once it
        // has seen her and is guarding.
        GameObject warrior = Enemy("worrior_shield", 2, shield: true);
        Sees(warrior);
        UnityHost.Step();
        Assert.Equal("guard", Ai(warrior).Enemy_state);
        Assert.Equal(-1f, Ai(warrior).HorizontalMotion);

        // A strike from the front leaves HP at its full 600.
        Strike(warrior);
        Assert.Equal(600, Ai(warrior).HP);
        // A weapon contact on the shield box keeps the guard animation and sets MoveSpeed to -1.5,
        // which is back to 0 after 12 frames.
        UnityHost.Trigger(Child(warrior, "monster_shield_box"), Weapon);
        Assert.Equal("guard", Anim(warrior));
        Assert.Equal(-1.5f, Ai(warrior).MoveSpeed);
        UnityHost.Step(12);
        Assert.Equal(0f, Ai(warrior).MoveSpeed);

        // With Dorothy moved to x = 3 she is behind the warrior, so the same strike lands: 600 -
        // Pc.ATK and the hurt animation.
        dorothy.transform.localPosition = new Vector3(3, 0, 0);
        Strike(warrior);
        Assert.Equal(600 - Pc.ATK, Ai(warrior).HP);
        Assert.Equal("hurt", Anim(warrior));
    }

    [Fact]
    public void A_struck_rat_is_hurt_and_knocked_back_then_dies_into_souls_and_counts_for_Dustins_quest()
    {
        Stage();
        // Sub-quest 1 is given state 1, step 0 and a count of 2, so the one rat killed below
        // brings the count to 3.
        Global.dorothyData.sub_q_state[1] = 1;
        Global.dorothyData.sub_q_num[1] = 0;
        Global.dorothyData.sub_q_ing[1] = 2;
        GameObject rat = Enemy("rat", 1);
        Sees(rat);
        UnityHost.Step();

        // A rat starts at 50 HP; the first strike takes Pc.ATK from it, plays hurt, sets state hit
        // and fires one hit effect from pool 2.
        Strike(rat);
        Assert.Equal(50 - Pc.ATK, Ai(rat).HP);
        Assert.Equal("hurt", Anim(rat));
        Assert.Equal("hit", Ai(rat).Enemy_state);
        Assert.Equal(1, Active(effects.transform.GetChild(2)));
        // The knockback on the next frame pushes the rat away from Dorothy, at +1.2 from x = 1.
        UnityHost.Step();
        Assert.Equal(1.2f, rat.GetComponent<Rigidbody2D>().velocity.x, 3);
        Raise(rat, "event_end");
        Assert.True(UnityHost.StepUntil(() => Ai(rat).Enemy_state == "chase", 60));

        while (rat.activeSelf) Strike(rat);
        Assert.Equal(1, Active(effects.transform.GetChild(0)));
        Assert.Equal(2, Active(effects.transform.GetChild(1).GetChild(0)));
        Assert.Equal(3, Global.dorothyData.sub_q_ing[1]);
        Assert.Equal(2, Global.dorothyData.sub_q_state[1]);
        Assert.True(quest.transform.GetChild(2).gameObject.activeSelf);
        Assert.Equal("Dustin quest 0 goal 3/3", quest.transform.GetChild(2).GetComponent<TextMesh>().text);
        Assert.Contains("\"sub_q_ing\":[0,3,0,0]", PlayerPrefs.GetString("dorothydata_0"));
    }

    [Fact]
    public void A_kill_for_another_quest_step_is_not_counted()
    {
        Stage();
        // With step 1 chosen, a rat kill leaves the count at 0 and a dog kill raises it to 1,
        // while the state stays 1.
        Global.dorothyData.sub_q_state[1] = 1;
        Global.dorothyData.sub_q_num[1] = 1;
        Kill(Enemy("rat", 1));
        Assert.Equal(0, Global.dorothyData.sub_q_ing[1]);
        Kill(Enemy("dog", 1));
        Assert.Equal(1, Global.dorothyData.sub_q_ing[1]);
        Assert.Equal(1, Global.dorothyData.sub_q_state[1]);
    }

    [Theory]
    [InlineData("dog", new[] { 0, 3 })]
    [InlineData("goblin", new[] { 0, 1 })]
    [InlineData("sword", new[] { 0, 1, 2 })]
    [InlineData("flyingbow", new[] { 30, 31 })]
    [InlineData("rat(Clone)", new[] { 0 })]
    public void The_pattern_draw_keeps_to_the_enemys_table(string name, int[] table)
    {
        Stage();
        GameObject e = Enemy(name, 7);
        // Each ad() call draws a pattern and stores its name in the private field pattern_name,
        // read here by reflection after every one of 40 draws.
        FieldInfo drawn = typeof(Enemy_AI).GetField("pattern_name", BindingFlags.Instance | BindingFlags.NonPublic);
        HashSet<string> seen = new HashSet<string>();
        for (int i = 0; i < 40; i++)
        {
            Ai(e).ad();
            seen.Add((string)drawn.GetValue(Ai(e)));
        }
        // The drawn names must match the table exactly: each listed pattern seen at least once and
        // none outside it. The "rat(Clone)" row shows a clone suffix on the name still gets the
        // rat table.
        Assert.Equal(table.Select(n => "pattern_" + n).OrderBy(s => s), seen.OrderBy(s => s));
    }

    [Theory]
    [InlineData("S_1", "rat", 15)]
    [InlineData("S_1", "orc", 45)]
    [InlineData("S_1", "monkey_magic", 60)]
    [InlineData("S_1", "kalidah", 7)]
    [InlineData("S_tutorial", "rat", 0)]
    [InlineData("S_tutorial", "rabbit", 0)]
    [InlineData("S_tutorial", "goblin", 7)]
    public void Contact_damage_comes_from_the_table_and_is_zero_for_tutorial_enemies(string scene, string name, int damage)
    {
        // The scene is loaded first, because the expected damage for the same name differs between
        // S_1 and S_tutorial.
        UnityHost.LoadNow(scene);
        GameObject box = Obj("monster_attack_box", Obj(name), typeof(monster_attackbox));
        // Damage is preset to 7 and read back after one frame; tutorial rats and rabbits come out
        // 0 while the S_1 values depend on the enemy name.
        box.GetComponent<monster_attackbox>().Damage = 7;
        UnityHost.Step();
        Assert.Equal(damage, box.GetComponent<monster_attackbox>().Damage);
    }

    [Fact]
    public void The_tutorial_corn_shoots_harmless_corn()
    {
        // Loading the tutorial scene before Stage builds the stage inside it, which is what makes
        // the corn harmless.
        UnityHost.LoadNow("S_tutorial");
        Stage();
        GameObject corn = Enemy("corn", 3);
        Sees(corn);
        // 130 frames after being seen the corn is in its attack animation; the corn_attack event
        // then fires the first shot of pool 0 with damage 0.
        UnityHost.Step(130);
        Assert.Equal("attack", Anim(corn));
        Raise(corn, "corn_attack");
        GameObject shot = shots.transform.GetChild(0).GetChild(0).gameObject;
        Assert.True(shot.activeSelf);
        Assert.Equal(0, shot.GetComponent<Enemy_shot>().Damage);
    }

    [Theory]
    [InlineData("goblin", 8)]
    [InlineData("bird", 6)]
    [InlineData("orc", 4)]
    public void An_owned_accessory_drops_as_a_reinforce_stone_instead(string name, int accessory)
    {
        Stage();
        Global.stage_num = 990;
        Transform items = effects.transform.GetChild(3);
        // With only this accessory's entry at -1, the kill drops it as equipment (item_num the
        // accessory, item_kind 2) besides one reinforce and one revival stone.
        for (int i = 0; i < 30; i++) Global.myAccessory_int[i] = i == accessory ? -1 : 0;
        Kill(Enemy(name, 1));
        Assert.Equal(1, Active(items.GetChild(2)));
        Assert.Equal(accessory, items.GetChild(2).GetChild(0).GetComponent<item_get>().item_num);
        Assert.Equal(2, items.GetChild(2).GetChild(0).GetComponent<item_get>().item_kind);
        Assert.Equal(1, Active(items.GetChild(0)));
        Assert.Equal(1, Active(items.GetChild(1)));

        // With the entries reversed, the second kill hands out no new equipment and two more
        // reinforce stones, 1 to 3, so the accessory comes out as a reinforce stone.
        for (int i = 0; i < 30; i++) Global.myAccessory_int[i] = i == accessory ? 0 : -1;
        Kill(Enemy(name, 1));
        Assert.Equal(1, Active(items.GetChild(2)));
        Assert.Equal(3, Active(items.GetChild(0)));
    }

    [Theory]
    [InlineData(156, -1, 1, 1, 1, 1)]
    [InlineData(100, 0, 0, 4, 2, 0)]
    public void Souls_split_into_125_25_5_1_coins_with_the_scarecrow_brain_adding_a_tenth(int soul, int brainSlot, int c125, int c25, int c5, int c1)
    {
        Stage();
        // Accessory_0 is 9 when brainSlot is 0 and -1 otherwise; entry 9 of myAccessory_int is set
        // to 0 in both rows.
        Global.myEquip.Accessory_0 = brainSlot < 0 ? -1 : 9;
        Global.myAccessory_int[9] = 0;
        GameObject goblin = Enemy("goblin", 1);
        Ai(goblin).soul = soul;
        // Souls split from the largest coin down: 156 = 125 + 25 + 5 + 1 gives one of each, while
        // 100 with accessory 9 equipped becomes 110 = 4 x 25 + 2 x 5.
        Kill(goblin);
        Transform souls = effects.transform.GetChild(1);
        // Counts are read in pool order, so the expected array lists c1 first and c125 last.
        Assert.Equal(new[] { c1, c5, c25, c125 }, Enumerable.Range(0, 4).Select(i => Active(souls.GetChild(i))));
    }

    [Theory]
    [InlineData("", true)]
    [InlineData("heavy", false)]
    public void A_guarded_attack_makes_the_enemy_miss_unless_it_is_heavy(string tag, bool misses)
    {
        Stage();
        // After the axe warrior sees Dorothy and a frame passes, its attack box meets her guard:
        // without the heavy tag it ends in the miss animation with state hit, with it in neither.
        GameObject axe = Enemy("worrior_axe", 1);
        axe.tag = tag;
        Sees(axe);
        UnityHost.Step();
        UnityHost.Trigger(Child(axe, "monster_attack_box"), Guard);
        Assert.Equal(misses, Anim(axe) == "miss");
        Assert.Equal(misses, Ai(axe).Enemy_state == "hit");
    }

    [Fact]
    public void The_wolfs_darkness_and_the_crows_wind_switch_on_and_off()
    {
        // Both effects are switched off as soon as they are created, and the darkness also sits at
        // z = 0.6.
        GameObject dark = Obj("dark", null, typeof(SkeletonAnimation), typeof(wolf_dark));
        GameObject wind = Obj("wind", null, typeof(SkeletonAnimation), typeof(crow_wind));
        Assert.False(dark.activeSelf);
        Assert.False(wind.activeSelf);
        Assert.Equal(new Vector3(0, 0, 0.6f), dark.transform.localPosition);

        // Activating the darkness plays its animation at alpha 0.8, which holds after 110 frames;
        // within 900 frames it turns itself off.
        dark.SetActive(true);
        Assert.Equal("animation", Anim(dark));
        Assert.Equal(0.8f, dark.GetComponent<SkeletonAnimation>().skeleton.a, 3);
        UnityHost.Step(110);
        Assert.Equal(0.8f, dark.GetComponent<SkeletonAnimation>().skeleton.a, 2);
        Assert.True(UnityHost.StepUntil(() => !dark.activeSelf, 900));

        // rot is set before activation and ends up as the wind's y rotation; the wind_end event
        // switches it off.
        wind.GetComponent<crow_wind>().rot = 180;
        wind.SetActive(true);
        UnityHost.Step();
        Assert.Equal("animation", Anim(wind));
        Assert.Equal(180f, wind.transform.localRotation.eulerAngles.y, 2);
        Raise(wind, "wind_end");
        Assert.False(wind.activeSelf);
    }

    [Fact]
    public void Scarecrow_walker_walks_to_Dorothy_lunges_on_its_attack_events_and_starts_again()
    {
        // The scarecrow gets its own _Dorothy target, set while it is still hidden, and needs none
        // of the objects Stage builds.
        GameObject target = Obj("target");
        GameObject crow = Hidden("scarecrow", null, typeof(Rigidbody2D), typeof(SkeletonAnimation), typeof(scarecrow));
        crow.transform.localPosition = new Vector3(6, 0, 0);
        crow.GetComponent<scarecrow>()._Dorothy = target;
        crow.SetActive(true);
        // From x = 6 it walks toward the target at the origin at speed 1.
        UnityHost.Step(2);
        Assert.Equal("walk", Anim(crow));
        Assert.Equal(-1f, crow.GetComponent<Rigidbody2D>().velocity.x, 3);

        // At x = 1 it starts one of its attack_ animations; only the prefix is checked.
        crow.transform.localPosition = new Vector3(1, 0, 0);
        UnityHost.Step();
        Assert.StartsWith("attack_", Anim(crow));
        // The attack 1 move-start event sets velocity -6 on the next frame; move_end zeroes
        // MoveSpeed.
        Raise(crow, "scarecrow_attack_1_move_start");
        UnityHost.Step();
        Assert.Equal(-6f, crow.GetComponent<Rigidbody2D>().velocity.x, 3);
        Raise(crow, "move_end");
        Assert.Equal(0f, crow.GetComponent<scarecrow>().MoveSpeed);

        // Moved back to x = 6, the scarecrow returns to walking on event_end with MoveSpeed 1.
        crow.transform.localPosition = new Vector3(6, 0, 0);
        Raise(crow, "event_end");
        Assert.Equal("walk", Anim(crow));
        Assert.Equal(1f, crow.GetComponent<scarecrow>().MoveSpeed);
    }
}
