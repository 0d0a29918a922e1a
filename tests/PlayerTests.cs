// Dorothy's controls, combat, damage and HP/SP bars, through touch_manager, the hitboxes and PlayerController.
using GlobalMember;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    /// <summary>
    /// Set by Stage and used by every helper below, so each test calls Stage before anything else,
    /// except the camera test.
    /// </summary>
    GameObject dorothy, way, buttons;
    PlayerController pc;

    /// <summary>
    /// Used both as the layer of the joystick and buttons and in Touch_manager's mask, 1 &lt;&lt; 5
    /// = 32, so the two must stay equal.
    /// </summary>
    const int UiLayer = 5;

    /// <summary>The camera with the joystick (Way_Controller, knob at child 1) and the buttons under it, Touch_manager,
    /// then Dorothy at x.</summary>
    void Stage(float x = 0)
    {
        GameObject cam = MainCamera();
        way = Obj("Way_Controller", cam, typeof(BoxCollider2D));
        // The joystick sits at (-6, -2) under the camera with a 2 by 2 box. Its children are base
        // 0 and knob 1, and the tests read the knob's offset.
        way.transform.localPosition = new Vector3(-6, -2, 0);
        way.GetComponent<BoxCollider2D>().size = new Vector2(2, 2);
        way.layer = UiLayer;
        Obj("base", way); Obj("knob", way);
        buttons = Obj("buttons", cam);
        buttons.transform.localPosition = new Vector3(3, -2, 0);
        string[] names = { "Attack", "Smash", "Jump", "Rolling", "Guard" };
        for (int i = 0; i < names.Length; i++)
        {
            GameObject b = Obj(names[i], buttons, typeof(BoxCollider2D), typeof(buttonmove));
            // The buttons stand 1 unit apart with 0.8 boxes, which leaves a 0.2 gap so each touch
            // lands on exactly one button.
            b.transform.localPosition = new Vector3(i, 0, 0);
            b.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
            b.layer = UiLayer;
        }
        Touch_manager tm = Obj("touch_manager").AddComponent<Touch_manager>();
        tm.touchInputMask = 1 << UiLayer;
        // The camera's transform is handed to Touch_manager along with the mask.
        tm._Maincamera = cam.transform;
        dorothy = Dorothy(x);
        pc = dorothy.GetComponent<PlayerController>();
    }

    void Tap(string button, TouchPhase phase = TouchPhase.Began)
    {
        // The touch goes to the button's object and is handled by the one Step after it.
        UnityHost.Touch(buttons.transform.Find(button).gameObject, phase);
        UnityHost.Step();
    }

    /// <summary>
    /// "event_end" is the animation event that finishes the current action. Tests raise it by hand
    /// instead of waiting for the animation.
    /// </summary>
    void End() { dorothy.GetComponent<SkeletonAnimation>().state.RaiseEvent("event_end"); }

    string Anim() { return dorothy.GetComponent<SkeletonAnimation>().state.GetCurrent(0).ToString(); }

    static State Now() { return PlayerState.Instance.State; }

    /// <summary>
    /// Dorothy's children are read by index: 0 the attack box (vampire test), 1 the guard box, 2
    /// the body hurtbox and 3 the ground sensor.
    /// </summary>
    GameObject Body() { return dorothy.transform.GetChild(2).gameObject; }

    /// <summary>A monster at the root at x with its attack box.</summary>
    static GameObject MonsterBox(float x, int damage, string tag = "Untagged")
    {
        GameObject monster = Obj("rat");
        // Dorothy stands at 0, so x = 2 puts the monster in front (hurt_way -1) and x = -2 behind
        // (hurt_way 1).
        monster.transform.localPosition = new Vector3(x, 0, 0);
        GameObject box = Obj("monster_attack_box", monster, typeof(BoxCollider2D));
        box.AddComponent<monster_attackbox>().Damage = damage;
        box.tag = tag;
        return box;
    }

    static GameObject Trap(string name, int damage)
    {
        GameObject trap = Obj(name, Obj("trap_root"), typeof(BoxCollider2D));
        trap.AddComponent<trap_hit_box>().Damage = damage;
        return trap;
    }

    [Fact]
    public void Joystick_touch_walks_Dorothy_a_slide_across_turns_her_and_its_release_stops_her()
    {
        Stage();
        // A touch 0.5 right of the joystick centre sets the direction to 1 and walks her right.
        // Two steps are needed before the velocity, the "walk" animation and the knob offset of
        // 0.6 show.
        UnityHost.Touch(way.transform.position + new Vector3(0.5f, 0, 0), TouchPhase.Began);
        UnityHost.Step();
        UnityHost.Step();
        Assert.True(pc.move_bool);
        Assert.Equal(1, pc.reserve_Hor);
        Assert.Equal(1f, pc.HorizontalMotion);
        Assert.True(dorothy.GetComponent<Rigidbody2D>().velocity.x > 0);
        Assert.Equal("walk", Anim());
        Assert.Equal(0.6f, way.transform.GetChild(1).localPosition.x);
        Assert.Equal(DirectionFacing.Right, PlayerState.Instance.DirectionFacing);

        // Sliding the same touch to the left without lifting it must reverse the velocity and flip
        // localScale.x below 0.
        UnityHost.Touch(way.transform.position - new Vector3(0.5f, 0, 0), TouchPhase.Moved);
        UnityHost.Step();
        UnityHost.Step();
        Assert.True(dorothy.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.Equal(DirectionFacing.Left, PlayerState.Instance.DirectionFacing);
        Assert.True(dorothy.transform.localScale.x < 0);

        // Lifting the touch stops her, returns the animation to "idle" and recentres the knob at
        // 0.
        UnityHost.Touch(way.transform.position, TouchPhase.Ended);
        UnityHost.Step();
        UnityHost.Step();
        Assert.False(pc.move_bool);
        Assert.Equal(0f, dorothy.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal("idle", Anim());
        Assert.Equal(0f, way.transform.GetChild(1).localPosition.x);
    }

    [Theory]
    [InlineData("Attack", State.attack, "attack_0")]
    [InlineData("Smash", State.attack, "attack_3")]
    [InlineData("Jump", State.jump, "jump")]
    [InlineData("Rolling", State.rolling, "rolling")]
    [InlineData("Guard", State.guard, "guard")]
    public void Each_button_starts_its_action_from_Idle(string button, State state, string animation)
    {
        Stage();
        if (button == "Smash")
        {
            // The smash branches off a finished combo step, in the wait window.
            Tap("Attack");
            End();
        }
        Assert.Equal(State.Idle, Now());
        float sp = pc.Sp;
        Tap(button);
        // A pressed button shrinks to 0.8 and, after 5 frames, is back to 1, except Guard, which
        // stays pressed while held.
        Assert.Equal(0.8f, buttons.transform.Find(button).localScale.x, 3);
        UnityHost.Step();
        Assert.Equal(state, Now());
        Assert.Equal(animation, Anim());
        // Every action but guard must cost SP as it starts.
        Assert.True(pc.Sp < sp || button == "Guard");
        UnityHost.Step(5);
        Assert.Equal(button == "Guard" ? 0.8f : 1f, buttons.transform.Find(button).localScale.x, 3);
    }

    [Fact]
    public void Actions_end_back_in_Idle_jump_on_landing_roll_on_its_event_guard_on_release()
    {
        Stage();
        Tap("Jump");
        UnityHost.Step();
        Assert.True(dorothy.GetComponent<Rigidbody2D>().velocity.y > 0);
        Tap("Attack");
        // An attack while airborne plays "jump_attack". The velocity is then zeroed so the landing
        // happens on the ground trigger and not by falling.
        Assert.Equal("jump_attack", Anim());
        dorothy.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        GameObject ground = Obj("ground", null, typeof(BoxCollider2D));
        ground.layer = 20;
        // A ground object on layer 20 touching the ground sensor (child 3) ends the jump back in
        // Idle.
        UnityHost.Trigger(dorothy.transform.GetChild(3).gameObject, ground);
        UnityHost.Step();
        Assert.Equal(State.Idle, Now());

        Tap("Rolling");
        // Rolling makes her invincible and moves her to layer 12. The "event_end" event restores
        // layer 8.
        Assert.True(pc.invin_bool);
        Assert.Equal(12, dorothy.layer);
        End();
        Assert.Equal(State.Idle, Now());
        Assert.False(pc.invin_bool);
        Assert.Equal(8, dorothy.layer);

        Tap("Guard");
        Assert.True(pc.guard_bool);
        // Guard lasts while the button is held and ends when the touch phase is Ended.
        Tap("Guard", TouchPhase.Ended);
        Assert.Equal(State.Idle, Now());
        Assert.False(pc.guard_bool);
    }

    [Fact]
    public void Jump_pad_launches_Dorothy_and_returns_to_idle_on_its_event()
    {
        Stage();
        GameObject pad = Obj("jump_pad", null, typeof(SkeletonAnimation), typeof(AudioSource), typeof(BoxCollider2D), typeof(jump));
        // One frame lets the pad set up. Its trigger must launch her faster than 9 upward and play
        // "jump", and the pad returns to "idle" on "event_end".
        UnityHost.Step();
        UnityHost.Trigger(pad, dorothy);
        Assert.Equal(State.jump, Now());
        Assert.True(dorothy.GetComponent<Rigidbody2D>().velocity.y > 9f);
        Assert.Equal("jump", pad.GetComponent<SkeletonAnimation>().state.GetCurrent(0).ToString());
        pad.GetComponent<SkeletonAnimation>().state.RaiseEvent("event_end");
        Assert.Equal("idle", pad.GetComponent<SkeletonAnimation>().state.GetCurrent(0).ToString());
    }

    [Fact]
    public void Monster_attack_box_hurts_her_while_a_guarded_hit_from_the_front_does_not()
    {
        Stage();
        float hp = pc.Hp;
        // Defence is the clothes' Def plus 2 per clothes level, and a hit of 30 takes 30 - def.
        // With Def 3 and level 1, for example, the loss is 25.
        int def = Global.clothes[Global.myEquip.Clothes].Def + Global.myClothes_int[Global.myEquip.Clothes] * 2;
        UnityHost.Trigger(Body(), MonsterBox(2, 30));
        Assert.Equal(hp - (30 - def), pc.Hp);
        Assert.Equal(-1, pc.hurt_way);
        Assert.Equal(State.hurt, Now());
        Assert.True(pc.invin_bool);
        // Invincibility after a hurt ends within 70 frames, and "event_end" then returns her to
        // Idle.
        UnityHost.Step(70);
        Assert.False(pc.invin_bool);
        End();
        Assert.Equal(State.Idle, Now());

        hp = pc.Hp;
        float sp = pc.Sp;
        Tap("Guard");
        GameObject front = MonsterBox(2, 30);
        // While guarding against a monster in front, a hit on the body takes no HP. The hit on the
        // guard box (child 1) costs SP and hides the body for under 35 frames.
        UnityHost.Trigger(Body(), front);
        Assert.Equal(hp, pc.Hp);
        UnityHost.Trigger(dorothy.transform.GetChild(1).gameObject, front);
        Assert.True(pc.Sp < sp);
        Assert.False(Body().activeSelf);
        UnityHost.Step(35);
        Assert.True(Body().activeSelf);

        // The same guard does not cover a hit from behind, which takes HP and sets hurt_way to 1.
        UnityHost.Trigger(Body(), MonsterBox(-2, 30));
        Assert.True(pc.Hp < hp);
        Assert.Equal(1, pc.hurt_way);
    }

    [Fact]
    public void Zero_HP_sets_the_die_state_and_opens_the_die_panel()
    {
        Stage();
        // A 1000-point trap drives HP to 0, the die state, the "die" animation and balloon_num 4.
        // An Attack tap afterwards must not leave die.
        UnityHost.Trigger(Body(), Trap("trap_hit_box", 1000));
        Assert.Equal(0f, pc.Hp);
        Assert.Equal(State.die, Now());
        Assert.Equal(4, Global.balloon_num);
        Assert.Equal("die", Anim());
        Tap("Attack");
        Assert.Equal(State.die, Now());
    }

    [Fact]
    public void HP_and_SP_bars_follow_Hp_and_Sp()
    {
        Stage();
        GameObject hpBar = GameObject.Find("hp_bar_manager"), spBar = GameObject.Find("sp_bar_manager");
        // MaxHp is 50 + Health * 3, and the frame (child 1) scales to max / 50. The fill (child 3)
        // scales to hp / max * max / 50: with max 56, a 13-point hit gives 43 / 50 = 0.86.
        float max = 50 + Global.dorothyData.Health * 3;
        Assert.Equal(max, pc.MaxHp);
        Assert.Equal(max / 50, hpBar.transform.GetChild(1).localScale.x, 3);

        UnityHost.Trigger(Body(), Trap("trap_hit_box", 13));
        Transform fill = hpBar.transform.GetChild(3);
        Assert.Equal(max - 13, pc.Hp);
        Assert.Equal(max - 13, fill.GetComponent<hp_sp>().hp);
        Assert.Equal((max - 13) / max * max / 50, fill.localScale.x, 3);

        // The SP bar tracks the attack's cost at once, and within 60 frames after the attack ends
        // SP refills to its earlier level.
        float sp = pc.Sp;
        Tap("Attack");
        Assert.Equal(pc.Sp, spBar.transform.GetChild(3).GetComponent<hp_sp>().sp);
        End();
        UnityHost.Step(60);
        Assert.Equal(sp, pc.Sp, 1);
        Assert.Equal(spBar.transform.GetChild(3).GetComponent<hp_sp>().sp_Max_scale, spBar.transform.GetChild(3).localScale.x, 2);

        // The backgrounds stretch alike: Health 4 gives hp 70 of 50, Stamina 5 gives sp 30 of 20.
        Global.dorothyData.Health = 4; Global.dorothyData.Stamina = 5;
        GameObject hpBack = Obj("hp_background", null, typeof(hp_sp_back)), spBack = Obj("sp_background", null, typeof(hp_sp_back));
        UnityHost.Step();
        Assert.Equal(1.4f, hpBack.transform.localScale.x, 3);
        Assert.Equal(1.5f, spBack.transform.localScale.x, 3);
        // The position is checked as a fixed expected value only.
        Assert.Equal(0.315f, spBack.transform.localPosition.x, 3);
    }

    [Fact]
    public void Attack_in_the_wait_window_goes_on_to_steps_1_and_2_and_smash_gives_3_to_5()
    {
        Stage();
        Tap("Attack");
        // The wood sword's Speed bonus is 0: the attack plays at 1 + Dex * 0.01.
        Assert.Equal(1 + Global.dorothyData.Dex * 0.01f, dorothy.GetComponent<SkeletonAnimation>().timeScale, 3);
        // An Attack tapped during step 0 is kept and starts step 1 at "event_end". The next end
        // leaves the reserve in the wait window, where another Attack starts step 2.
        Tap("Attack");
        End();
        Assert.Equal("attack_1", Anim());
        End();
        Assert.Equal(Attack_reserve.wait, PlayerState.Instance.Attack_reserve);
        Tap("Attack");
        Assert.Equal("attack_2", Anim());
        End();
        // Smash from the wait after step 2 gives "attack_5", so a smash after step n plays attack
        // n + 3, as the last block checks with step 0 and "attack_3".
        Tap("Smash");
        Assert.Equal("attack_5", Anim());
        Assert.Equal(5, pc.attack_number);
        End();
        // After the window closes, within 40 frames, the reserve is none and a Smash does nothing.
        UnityHost.Step(40);
        Assert.Equal(Attack_reserve.none, PlayerState.Instance.Attack_reserve);
        Tap("Smash");
        Assert.Equal(State.Idle, Now());

        Tap("Attack");
        Tap("Smash");
        End();
        Assert.Equal("attack_3", Anim());
    }

    [Fact]
    public void No_action_with_SP_at_1_or_less_and_at_0_she_is_tired_until_SP_is_full()
    {
        Stage();
        pc.Sp = 0.9f;
        string[] all = { "Attack", "Jump", "Rolling", "Guard" };
        // The four buttons are touched with different finger ids in the same frame. With SP at 0.9
        // none of them may start.
        for (int i = 0; i < all.Length; i++) UnityHost.Touch(buttons.transform.Find(all[i]).gameObject, TouchPhase.Began, i);
        UnityHost.Step(2);
        Assert.Equal(State.Idle, Now());

        // At 1.5 SP the attack still starts, and once it ends she is tired. In that state Attack
        // is ignored but walking still moves her.
        pc.Sp = 1.5f;
        Tap("Attack");
        End();
        Assert.Equal(State.tired, Now());
        Tap("Attack");
        Assert.Equal(State.tired, Now());
        UnityHost.Touch(way.transform.position + new Vector3(0.5f, 0, 0), TouchPhase.Began);
        UnityHost.Step();
        Assert.True(pc.MoveSpeed > 0);
        // Tired lasts until SP is full again, allowing up to 600 frames.
        UnityHost.StepUntil(() => Now() != State.tired, 600);
        Assert.Equal(State.Idle, Now());
        Assert.Equal(pc.MaxSp, pc.Sp);
    }

    [Fact]
    public void Invincible_skips_hurt_but_a_spike_still_kills()
    {
        Stage();
        float hp = pc.Hp;
        Tap("Rolling");
        // During the roll, neither the monster box nor the arrow trap takes HP, but a spike kills
        // outright.
        UnityHost.Trigger(Body(), MonsterBox(2, 30));
        UnityHost.Trigger(Body(), Trap("arrow", 25));
        Assert.Equal(hp, pc.Hp);
        UnityHost.Trigger(Body(), Obj("spike", null, typeof(BoxCollider2D)));
        Assert.Equal(0f, pc.Hp);
        Assert.Equal(State.die, Now());
    }

    [Fact]
    public void Poison_land_ticks_every_30_frames_while_she_stays_in_it()
    {
        Stage();
        float hp = pc.Hp;
        // The poison land is a "shot_hit_box" tagged "poisonland" under a shot_manager child.
        GameObject land = Obj("shot_hit_box", Obj("10_witch_west_poisonland", Obj("shot_manager")), typeof(BoxCollider2D));
        land.tag = "poisonland";
        // The Enter and 29 Stays leave HP unchanged, the 30th Stay takes 2, and the next 30 Stays
        // take 2 more.
        UnityHost.Trigger(Body(), land);
        for (int i = 0; i < 29; i++) UnityHost.Trigger(Body(), land, "Stay");
        Assert.Equal(hp, pc.Hp);
        UnityHost.Trigger(Body(), land, "Stay");
        Assert.Equal(hp - 2, pc.Hp);
        for (int i = 0; i < 30; i++) UnityHost.Trigger(Body(), land, "Stay");
        Assert.Equal(hp - 4, pc.Hp);
    }

    [Fact]
    public void Vampire_teeth_drains_life_from_a_monster_hit()
    {
        Stage();
        // The trap damage comes first so that a later life gain fits under MaxHp.
        UnityHost.Trigger(Body(), Trap("trap_hit_box", 10));
        float hp = pc.Hp;
        GameObject monster = Obj("rat");
        monster.layer = 11;
        GameObject hitbox = Obj("monster_hit_box", monster, typeof(BoxCollider2D));
        // The attack box (child 0) hits a monster hitbox on layer 11. Without the accessory HP is
        // unchanged; with accessory 2 at level 5 worn in slot 1, each hit heals 2.
        UnityHost.Trigger(dorothy.transform.GetChild(0).gameObject, hitbox);
        Assert.Equal(hp, pc.Hp);
        Global.myEquip.Accessory_1 = 2;
        Global.myAccessory_int[2] = 5;
        UnityHost.Trigger(dorothy.transform.GetChild(0).gameObject, hitbox);
        Assert.Equal(hp + 2, pc.Hp);
    }

    [Fact]
    public void Equipment_levels_and_accessories_change_ATK_MaxHp_and_MaxSp_as_the_bars_do()
    {
        Stage();
        // Str 3 with weapon 2 at level 3 gives the weapon's Atk + 6 + 3 after weaponchange.
        Global.dorothyData.Str = 3;
        Global.dorothyData.Health = 2;
        Global.dorothyData.Stamina = 4;
        Global.myEquip.Weapon = 2;
        Global.myWeapon_int[2] = 3;
        pc.weaponchange();
        Assert.Equal(Global.weapon[2].Atk + 6 + 3, pc.ATK);

        Global.myEquip.Accessory_0 = 3;
        Global.myAccessory_int[3] = 2;
        Global.myEquip.Accessory_1 = 4;
        Global.myEquip.Accessory_2 = 10;
        Global.myAccessory_int[4] = Global.myAccessory_int[10] = 3;
        // Putting on accessories 3, 4 and 10 adds 5 + 4 to ATK, gives MaxHp 50 + 6 + 20 + 9 and
        // MaxSp 20 + 4 + 3, and HP is filled to the new maximum.
        pc.accessory_equip(true);
        Assert.Equal(Global.weapon[2].Atk + 6 + 3 + 5 + 4, pc.ATK);
        Assert.Equal(50 + 6 + 20 + 9, pc.MaxHp);
        Assert.Equal(20 + 4 + 3, pc.MaxSp);
        Assert.Equal(pc.MaxHp, pc.Hp);

        Global.myEquip.Accessory_2 = 8;
        Global.myAccessory_int[8] = 0;
        // Swapping slot 2 to accessory 8 at level 0 gives MaxHp 50 + 6 + 20 and MaxSp 20 + 4 + 5.
        pc.accessory_equip(false);
        Assert.Equal(50 + 6 + 20, pc.MaxHp);
        Assert.Equal(20 + 4 + 5, pc.MaxSp);
        foreach (string bar in new[] { "hp_bar_manager", "sp_bar_manager" })
        {
            hp_sp_manager m = GameObject.Find(bar).GetComponent<hp_sp_manager>();
            // trans_bar brings each bar's stored value up to the new maximum.
            m.trans_bar();
            Assert.Equal(bar == "hp_bar_manager" ? pc.MaxHp : pc.MaxSp, bar == "hp_bar_manager" ? m.current_hp : m.current_sp);
        }

        // Clothes level raises the defence taken off monster hits.
        Global.myClothes_int[Global.myEquip.Clothes] = 2;
        pc.clotheschange();
        float hp = pc.Hp;
        // With clothes at level 2, defence is Def + 4, so a 20-point hit takes 20 - def.
        int def = Global.clothes[Global.myEquip.Clothes].Def + 4;
        UnityHost.Trigger(Body(), MonsterBox(2, 20));
        Assert.Equal(hp - (20 - def), pc.Hp);
    }

    [Fact]
    public void The_camera_follows_her_with_a_lead_and_pans_when_she_turns()
    {
        GameObject dorothy = Dorothy(5);
        GameObject map = Obj("map");
        // The room under map carries the tag "3x1", which the follow camera is given through _map.
        Obj("room", map).tag = "3x1";
        GameObject cam = MainCamera();
        // The camera is disabled while Cameramove gets its references, and only then enabled.
        cam.SetActive(false);
        Cameramove follow = cam.AddComponent<Cameramove>();
        follow.Dorothy = dorothy; follow._map = map;
        cam.SetActive(true);
        UnityHost.Step(2);
        // With Dorothy at x 5 facing right, the camera settles 1 ahead at x 6.
        Assert.Equal(new Vector3(6, 0, -10), cam.transform.localPosition);

        // Turning left starts the pan: the first frame moves the camera to 5.92, and within 30
        // frames it rests 1 behind at x 4, back in Idle.
        PlayerState.Instance.DirectionFacing = DirectionFacing.Left;
        UnityHost.Step();
        Assert.Equal(CameraState.turn, follow.CameraState);
        Assert.Equal(5.92f, cam.transform.localPosition.x, 3);
        UnityHost.Step(30);
        Assert.Equal(CameraState.Idle, follow.CameraState);
        Assert.Equal(4f, cam.transform.localPosition.x, 3);
    }
}
