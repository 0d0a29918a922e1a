// Map objects: traps, carriers, keys and doors, levers and jails, chests, ambient effects.
using System;
using Spine.Unity;
using UnityEngine;
using Xunit;
using Global = GlobalMember.Global;

public class MapTests : GameTest
{
    // Dorothy with the solid collider on her own object that the traps' name checks see.
    static GameObject Player(float x = 0)
    {
        // Both globals are set to 40 before Dorothy is built, so the hp asserts start from a known
        // pool. The 25-point arrow and spike hits tested below take her from 40 to 15.
        Global.hp = Global.sp = 40;
        GameObject d = Dorothy(x);
        d.AddComponent<BoxCollider2D>();
        return d;
    }

    static PlayerController Pc(GameObject d) { return d.GetComponent<PlayerController>(); }
    /// <summary>
    /// Find looks only at direct children by name, so a misspelt hitbox name makes .gameObject
    /// throw.
    /// </summary>
    static GameObject Child(GameObject d, string name) { return d.transform.Find(name).gameObject; }
    /// <summary>
    /// AnimationName is null until some animation is set, which is how several tests assert that
    /// nothing was triggered.
    /// </summary>
    static string Anim(GameObject go) { return go.GetComponent<SkeletonAnimation>().AnimationName; }
    static void Raise(GameObject go, string e) { go.GetComponent<SkeletonAnimation>().state.RaiseEvent(e); }
    static int Plays(GameObject go) { return go.GetComponent<AudioSource>().playCount; }

    /// <summary>An inactive object whose fields a test sets before it wakes, as the Inspector would.</summary>
    static T Placed<T>(string name, GameObject parent, Vector3 pos, Action<T> set, params Type[] before) where T : Component
    {
        // T is added after the types passed in before, on an object that is still inactive. Unity
        // runs Awake and OnEnable only on activation, so the values from set are in place when the
        // component first runs.
        GameObject go = Hidden(name, parent, before);
        go.transform.localPosition = pos;
        T c = go.AddComponent<T>();
        set(c);
        return c;
    }

    // ----- traps -----

    static arrow_trap Arrow()
    {
        GameObject trap = Obj("arrow_trap");
        trap.transform.localPosition = new Vector3(10, 0, 0);
        // dis 0.5 and frame 20 give the timings the next tests expect: the arrow moves 0.15 per
        // step from its home at local (0,1) and returns after four moves.
        arrow_trap a = Placed<arrow_trap>("arrow", trap, new Vector3(0, 1, 0), t => { t.dis = 0.5f; t.frame = 20; },
            typeof(AudioSource), typeof(BoxCollider2D), typeof(trap_hit_box));
        // Activation fires the first shot at once, so a fresh trap already shows one sound and the
        // arrow at -0.15.
        a.gameObject.SetActive(true);
        return a;
    }

    [Fact]
    public void Arrow_trap_flies_left_then_waits_home_and_fires_again()
    {
        arrow_trap a = Arrow();
        Assert.Equal(1, Plays(a.gameObject));
        // Each step moves the arrow 0.15 to the left: it is at -0.15 on waking and at -0.6 after
        // three more steps.
        Assert.Equal(-0.15f, a.transform.localPosition.x, 3);
        UnityHost.Step(3);
        Assert.Equal(-0.6f, a.transform.localPosition.x, 3);
        // The fifth move snaps it home instead of reaching -0.75, and home carries z 0.11 rather
        // than the 0 it was placed at.
        UnityHost.Step();
        Assert.Equal(new Vector3(0, 1, 0.11f), a.transform.localPosition);
        // The wait is bounded at 30 steps. A second sound marks the next shot, which starts again
        // from -0.15.
        Assert.True(UnityHost.StepUntil(() => Plays(a.gameObject) == 2, 30));
        Assert.Equal(-0.15f, a.transform.localPosition.x, 3);
    }

    [Fact]
    public void Guarding_the_arrow_snaps_it_home_and_holds_the_cycle()
    {
        GameObject d = Player(5);
        arrow_trap a = Arrow();
        // Two steps put the arrow mid-flight at -0.45 before her guard touches it.
        UnityHost.Step(2);
        UnityHost.Trigger(Child(d, "Guard_hitbox"), a.gameObject);
        Assert.Equal("guard_hit", Anim(d));
        // The guard snaps the arrow to 0 and holds it there for five steps with no new sound. The
        // normal cycle only resumes within the 30-step bound.
        Assert.Equal(0f, a.transform.localPosition.x);
        UnityHost.Step(5);
        Assert.Equal(0f, a.transform.localPosition.x);
        Assert.Equal(1, Plays(a.gameObject));
        Assert.True(UnityHost.StepUntil(() => Plays(a.gameObject) == 2, 30));
        Assert.Equal(-0.15f, a.transform.localPosition.x, 3);
    }

    [Fact]
    public void Arrow_hits_Dorothy_through_her_body_hitbox_once_per_invincibility()
    {
        GameObject d = Player(5);
        arrow_trap a = Arrow();
        float hp = Pc(d).Hp;
        UnityHost.Trigger(Child(d, "Body_hitbox"), a.gameObject);
        // 25 is the arrow_trap damage at stage 0 from the theory rows below, so 40 becomes 15.
        Assert.Equal(hp - 25, Pc(d).Hp);
        Assert.True(Pc(d).invin_bool);
        // A second contact while invin_bool is set leaves hp unchanged.
        UnityHost.Trigger(Child(d, "Body_hitbox"), a.gameObject);
        Assert.Equal(hp - 25, Pc(d).Hp);
    }

    [Fact]
    public void Falling_trap_drops_when_Dorothy_passes_under_it()
    {
        GameObject d = Player();
        // The trap is hidden so its children exist before down_trap wakes. The children are col at
        // index 0, col2 at index 1 and the hit box at index 2.
        GameObject trap = Hidden("down_trap", null, typeof(SkeletonAnimation), typeof(Rigidbody2D), typeof(down_trap));
        GameObject col = Obj("col", trap, typeof(BoxCollider2D), typeof(down_trap_col));
        Obj("col2", trap, typeof(BoxCollider2D));
        GameObject hit = Obj("trap_hit_box", trap, typeof(BoxCollider2D), typeof(trap_hit_box));
        // Gravity starts at 0 so the trap hangs in place. Only the trap_drop event raises it to 2.
        trap.GetComponent<Rigidbody2D>().gravityScale = 0;
        trap.SetActive(true);
        UnityHost.Step();
        // Passing under col starts the animation and turns off both detector children while the
        // hit box stays on. The fall itself waits for the animation event.
        UnityHost.Trigger(col, d);
        Assert.Equal("animation", Anim(trap));
        Assert.False(col.activeSelf);
        Assert.False(trap.transform.GetChild(1).gameObject.activeSelf);
        Assert.True(hit.activeSelf);
        Assert.Equal(0f, trap.GetComponent<Rigidbody2D>().gravityScale);
        Raise(trap, "trap_drop");
        Assert.Equal(2f, trap.GetComponent<Rigidbody2D>().gravityScale);
    }

    [Fact]
    public void Iron_spike_fires_once_and_rests_in_idle_end()
    {
        GameObject d = Player();
        GameObject spike = Hidden("iron_spike", null, typeof(SkeletonAnimation), typeof(AudioSource), typeof(iron_spike));
        GameObject col = Obj("col", spike, typeof(BoxCollider2D), typeof(iron_spike_col));
        spike.SetActive(true);
        UnityHost.Step();
        UnityHost.Trigger(col, d);
        // One touch plays shot with a single sound and turns its detector off, so the spike cannot
        // fire twice. The shot_end event leaves it resting.
        Assert.Equal("shot", Anim(spike));
        Assert.Equal(1, Plays(spike));
        Assert.False(col.activeSelf);
        Raise(spike, "shot_end");
        Assert.Equal("idle_end", Anim(spike));
    }

    [Fact]
    public void Moving_spike_plays_only_on_the_first_touch()
    {
        GameObject d = Player();
        GameObject spike = Obj("move_spike", null, typeof(SkeletonAnimation), typeof(BoxCollider2D), typeof(move_spike));
        UnityHost.Trigger(spike, d);
        // TrackEntry.ToString gives the animation name. Getting the same entry after the second
        // touch shows that no new animation was set.
        Spine.TrackEntry first = spike.GetComponent<SkeletonAnimation>().state.GetCurrent(0);
        Assert.Equal("spike", first.ToString());
        UnityHost.Trigger(spike, d);
        Assert.Same(first, spike.GetComponent<SkeletonAnimation>().state.GetCurrent(0));
    }

    [Fact]
    public void Log_trap_drops_on_its_timer_again_and_again()
    {
        GameObject log = Placed<log_up>("log_up", null, Vector3.zero, l => l.up_time = 1, typeof(SkeletonAnimation)).gameObject;
        log.SetActive(true);
        // With up_time 1, nothing plays for the first 50 steps, and the drop follows within the
        // next 20.
        UnityHost.Step(50);
        Assert.Null(Anim(log));
        Assert.True(UnityHost.StepUntil(() => Anim(log) == "animation", 20));
        // Forcing a different animation shows that the timer runs again rather than firing only
        // once.
        log.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "rest", false);
        UnityHost.Step(50);
        Assert.Equal("rest", Anim(log));
        Assert.True(UnityHost.StepUntil(() => Anim(log) == "animation", 20));
    }

    [Theory]
    [InlineData("move_spike", 0, 20)]
    [InlineData("iron_trap", 4, 20)]
    [InlineData("iron_trap", 5, 30)]
    [InlineData("column", 0, 15)]
    [InlineData("log", 0, 25)]
    [InlineData("iron_spike", 4, 15)]
    [InlineData("iron_spike", 5, 25)]
    [InlineData("mace", 0, 30)]
    [InlineData("arrow_trap", 0, 25)]
    [InlineData("log_up", 0, 40)]
    [InlineData("down_trap", 0, 7)]
    public void Trap_damage_comes_from_the_parent_name_and_stage(string parent, int stage, int damage)
    {
        // The value 7 is set before wake, and the parent name with Global.stage_num replaces it;
        // down_trap keeps 7. iron_trap and iron_spike each rise by 10 from stage 4 to stage 5.
        Global.stage_num = stage;
        trap_hit_box box = Placed<trap_hit_box>("trap_hit_box", Obj(parent), Vector3.zero, t => t.Damage = 7, typeof(BoxCollider2D));
        box.gameObject.SetActive(true);
        Assert.Equal(damage, box.Damage);
    }

    [Fact]
    public void Dorothy_takes_trap_damage_in_full_through_her_body_hitbox()
    {
        // At stage 5 the iron_spike row gives 25 damage, so 40 drops to 15 and she plays hurt.
        Global.stage_num = 5;
        GameObject d = Player();
        GameObject hit = Obj("trap_hit_box", Obj("iron_spike"), typeof(BoxCollider2D), typeof(trap_hit_box));
        float hp = Pc(d).Hp;
        UnityHost.Trigger(Child(d, "Body_hitbox"), hit);
        Assert.Equal(hp - 25, Pc(d).Hp);
        Assert.Equal("hurt", Anim(d));
    }

    // ----- platforms -----

    static moving_block Shuttle(bool rightLeft)
    {
        // speed 10 moves the block 0.1 per step in these tests, and move_pos 0.5 is how far it
        // goes before turning. right_left true runs along x; false runs along y.
        moving_block b = Placed<moving_block>("moving_block", null, new Vector3(0, -1, 0),
            m => { m.right_left = rightLeft; m.speed = 10; m.move_pos = 0.5f; }, typeof(BoxCollider2D));
        b.gameObject.SetActive(true);
        return b;
    }

    [Fact]
    public void Moving_block_carries_Dorothy_and_lets_her_go()
    {
        GameObject d = Player();
        moving_block b = Shuttle(true);
        // One step puts the block at x 0.1 before she lands, so her local x is -0.1. Four more
        // steps reach 0.5, which puts her at world x 0.4 while her local position stays the same.
        UnityHost.Step();
        UnityHost.Collide(b.gameObject, d);
        Assert.True(Pc(d).moving_block_bool);
        Assert.Same(b.transform, d.transform.parent);
        Vector3 local = d.transform.localPosition;
        UnityHost.Step(4);
        Assert.Equal(0.5f, b.transform.localPosition.x, 3);
        Assert.Equal(local, d.transform.localPosition);
        Assert.Equal(0.4f, d.transform.position.x, 3);
        // Leaving unparents her. With no parent, her world x of 0.4 becomes her local x.
        UnityHost.Collide(b.gameObject, d, "Exit");
        Assert.False(Pc(d).moving_block_bool);
        Assert.Null(d.transform.parent);
        Assert.Equal(0.4f, d.transform.localPosition.x, 3);
    }

    [Fact]
    public void Moving_block_turns_at_its_ends_and_halts_while_paused()
    {
        moving_block b = Shuttle(false);
        // The block runs vertically from y -1. It rises 0.5 in five steps, comes back to -1 in
        // five more, then rises again to -0.9.
        UnityHost.Step(5);
        Assert.Equal(-0.5f, b.transform.localPosition.y, 3);
        UnityHost.Step(5);
        Assert.Equal(-1f, b.transform.localPosition.y, 3);
        UnityHost.Step();
        Assert.Equal(-0.9f, b.transform.localPosition.y, 3);
        // Pausing through Time.timeScale freezes the block at -0.9.
        Time.timeScale = 0;
        UnityHost.Step(5);
        Assert.Equal(-0.9f, b.transform.localPosition.y, 3);
    }

    [Fact]
    public void Moving_block_ignores_bodies_off_the_player_layers_and_contacts_from_below()
    {
        GameObject d = Player();
        moving_block b = Shuttle(true);
        // Layer 0 is off the player layers and layer 12 is on them. At y -2 she is below the block
        // at -1, so neither contact carries her.
        d.layer = 0;
        UnityHost.Collide(b.gameObject, d);
        Assert.Null(d.transform.parent);
        d.layer = 12;
        d.transform.localPosition = new Vector3(0, -2, 0);
        UnityHost.Collide(b.gameObject, d);
        Assert.Null(d.transform.parent);
        Assert.False(Pc(d).moving_block_bool);
    }

    [Fact]
    public void One_way_block_makes_its_trip_fades_drops_Dorothy_and_comes_back()
    {
        GameObject d = Player();
        // way 2 sends the block along +x from its start at (0,-1). At 0.1 per step, the asserts
        // put the end of its trip at 0.9.
        one_way_block b = Placed<one_way_block>("one_way_block", null, new Vector3(0, -1, 0),
            o => { o.way = 2; o.speed = 10; o.move_pos = 1; }, typeof(SpriteRenderer), typeof(BoxCollider2D));
        b.gameObject.SetActive(true);
        UnityHost.Step();
        // Another object landing on or leaving the block neither starts nor ends her ride.
        GameObject crate = Obj("crate");
        crate.transform.localPosition = new Vector3(0, 1, 0);
        UnityHost.Collide(b.gameObject, crate);
        Assert.Equal(0f, b.transform.localPosition.x);
        // Only her landing starts the trip. The first 0.1 move has already happened when Collide
        // returns.
        UnityHost.Collide(b.gameObject, d);
        Assert.Same(b.transform, d.transform.parent);
        Assert.True(Pc(d).moving_block_bool);
        Assert.Equal(0.1f, b.transform.localPosition.x, 3);
        UnityHost.Collide(b.gameObject, crate, "Exit");
        Assert.Same(b.transform, d.transform.parent);
        // Twenty steps leave the block at 0.9 with its sprite fading, and landing again there does
        // not move it further.
        UnityHost.Step(20);
        Assert.Equal(0.9f, b.transform.localPosition.x, 3);
        Assert.True(b.GetComponent<SpriteRenderer>().color.a < 1);
        UnityHost.Collide(b.gameObject, d);
        Assert.Equal(0.9f, b.transform.localPosition.x, 3);
        // Within 120 steps she is dropped, the collider size becomes zero and the block is back at
        // its start.
        Assert.True(UnityHost.StepUntil(() => d.transform.parent == null, 120));
        Assert.False(Pc(d).moving_block_bool);
        Assert.Equal(Vector2.zero, b.GetComponent<BoxCollider2D>().size);
        Assert.Equal(new Vector3(0, -1, 0), b.transform.localPosition);
        // The collider returns at 2.2 by 0.4, and the cycle repeats: the crate still does nothing,
        // and her landing moves the block 0.1 again.
        Assert.True(UnityHost.StepUntil(() => b.GetComponent<BoxCollider2D>().size != Vector2.zero, 120));
        Assert.Equal(new Vector2(2.2f, 0.4f), b.GetComponent<BoxCollider2D>().size);
        UnityHost.Collide(b.gameObject, crate);
        Assert.Null(d.transform.parent);
        Assert.Equal(0f, b.transform.localPosition.x);
        UnityHost.Collide(b.gameObject, d);
        Assert.Equal(0.1f, b.transform.localPosition.x, 3);
    }

    [Theory]
    [InlineData(false, false, 1f)]
    [InlineData(true, false, 0f)]
    [InlineData(false, true, 0f)]
    public void Coming_back_from_the_next_map_puts_carriers_at_their_far_end(bool fixedBlock, bool fromSave, float x)
    {
        // Per the rows, a plain return from the next map starts the one-way block at its far end,
        // x 1. A fixed block or a load from save starts it at 0. The elevator starts at its far
        // end, y 1, in every row.
        Global.map_pm = -1;
        Global.save_use_bool = fromSave;
        GameObject d = Player();
        one_way_block b = Placed<one_way_block>("one_way_block", null, Vector3.zero,
            o => { o.way = 2; o.speed = 10; o.move_pos = 1; o.fixed_bool = fixedBlock; }, typeof(SpriteRenderer), typeof(BoxCollider2D));
        elevator e = Placed<elevator>("elevator", null, Vector3.zero,
            l => { l.speed = 0.5f; l.dis = 1; l.up_bool = true; }, typeof(SkeletonAnimation), typeof(BoxCollider2D));
        b.gameObject.SetActive(true); e.gameObject.SetActive(true);
        // She is raised to y 2 so that both carriers see her from above.
        d.transform.localPosition = new Vector3(0, 2, 0);
        UnityHost.Step();
        Assert.Equal(x, b.transform.localPosition.x);
        Assert.Equal(1f, e.transform.localPosition.y);
        UnityHost.Collide(b.gameObject, d);
        // Landing always moves the block toward its other end: from 1 to 0.9, or from 0 to 0.1.
        Assert.Equal(x == 1f ? 0.9f : 0.1f, b.transform.localPosition.x, 3);
        UnityHost.Collide(e.gameObject, d);
        Raise(e.gameObject, "event_end");
        // With speed 0.5, the elevator covers its distance of 1 in the two steps after event_end.
        UnityHost.Step(2);
        Assert.Equal(0f, e.transform.localPosition.y, 3);
    }

    [Fact]
    public void Broken_block_breaks_under_Dorothy_and_grows_back()
    {
        GameObject d = Player();
        GameObject b = Obj("broken_block", null, typeof(SkeletonAnimation), typeof(BoxCollider2D), typeof(broken_block));
        b.transform.localPosition = new Vector3(0, -1, 0);
        UnityHost.Step();
        // The break is delayed: nothing plays for 20 steps, then broken starts within 20 more at
        // timeScale 1.2.
        UnityHost.Collide(b, d);
        UnityHost.Step(20);
        Assert.Null(Anim(b));
        Assert.True(UnityHost.StepUntil(() => Anim(b) == "broken", 20));
        Assert.Equal(1.2f, b.GetComponent<SkeletonAnimation>().timeScale);
        // The collider drops to zero size on the sound event, partway through the broken
        // animation.
        Raise(b, "sound_block_broken");
        Assert.Equal(Vector2.zero, b.GetComponent<BoxCollider2D>().size);
        Raise(b, "event_end");
        // Landing while the block is broken does not restart it. The block reaches idle with its
        // skeleton almost fully transparent.
        UnityHost.Collide(b, d);
        Assert.True(UnityHost.StepUntil(() => Anim(b) == "idle", 200));
        Assert.InRange(b.GetComponent<SkeletonAnimation>().skeleton.a, 0f, 0.011f);
        // Alpha is back to 1 by the time the collider returns at 1.6 by 0.4, and a new landing
        // then breaks the block again.
        Assert.True(UnityHost.StepUntil(() => b.GetComponent<BoxCollider2D>().size != Vector2.zero, 120));
        Assert.Equal(1f, b.GetComponent<SkeletonAnimation>().skeleton.a);
        Assert.Equal(new Vector2(1.6f, 0.4f), b.GetComponent<BoxCollider2D>().size);
        UnityHost.Collide(b, d);
        Assert.True(UnityHost.StepUntil(() => Anim(b) == "broken", 40));
    }

    [Fact]
    public void Broken_block_ignores_contacts_from_below()
    {
        GameObject d = Player();
        GameObject b = Obj("broken_block", null, typeof(SkeletonAnimation), typeof(BoxCollider2D), typeof(broken_block));
        b.transform.localPosition = new Vector3(0, 1, 0);
        // The block at y 1 is above her, so the contact counts as coming from below and nothing
        // plays for 60 steps.
        UnityHost.Collide(b, d);
        UnityHost.Step(60);
        Assert.Null(Anim(b));
    }

    [Fact]
    public void Elevator_rides_between_its_ends_on_each_boarding()
    {
        GameObject d = Player();
        // Speed 0.25 with dis 1 gives four steps between y -1 and y 0.
        elevator e = Placed<elevator>("elevator", null, new Vector3(0, -1, 0),
            l => { l.speed = 0.25f; l.dis = 1; l.up_bool = true; }, typeof(SkeletonAnimation), typeof(BoxCollider2D));
        e.gameObject.SetActive(true);
        UnityHost.Step();
        UnityHost.Collide(e.gameObject, d);
        Assert.Same(e.transform, d.transform.parent);
        Assert.True(Pc(d).moving_block_bool);
        // Boarding plays stop first. That clip's event_end switches to idle, and the climb
        // follows.
        Assert.Equal("stop", Anim(e.gameObject));
        Raise(e.gameObject, "event_end");
        Assert.Equal("idle", Anim(e.gameObject));
        UnityHost.Step(4);
        Assert.Equal(0f, e.transform.localPosition.y, 3);
        Assert.Equal("stop", Anim(e.gameObject));
        // She boarded at world y 0, one unit above the car at -1, so she rides up to y 1.
        Assert.Equal(1f, d.transform.position.y, 3);
        // Another event_end while she is still aboard does not send the car back, so it stays at
        // 0.
        Raise(e.gameObject, "event_end");
        UnityHost.Step(5);
        Assert.Equal(0f, e.transform.localPosition.y, 3);
        UnityHost.Collide(e.gameObject, d, "Exit");
        Assert.Null(d.transform.parent);
        Assert.False(Pc(d).moving_block_bool);
        // Boarding again after she left rides the car back down to -1.
        UnityHost.Collide(e.gameObject, d);
        Raise(e.gameObject, "event_end");
        UnityHost.Step(4);
        Assert.Equal(-1f, e.transform.localPosition.y, 3);
    }

    // ----- keys and doors -----

    static GameObject Keys()
    {
        GameObject m = Hidden("key_manager");
        // Icons are added while the manager is inactive, key_icon at child 0 and boss_key_icon at
        // child 1, so key_manager finds them and sets their state on wake.
        Hidden("key_icon", m); Hidden("boss_key_icon", m);
        m.AddComponent<key_manager>();
        m.SetActive(true);
        return m;
    }

    static GameObject Key(string name, int num)
    {
        return Placed<key_get>(name, null, Vector3.zero, k => k.key_num = num,
            typeof(SkeletonAnimation), typeof(AudioSource), typeof(BoxCollider2D)).gameObject;
    }

    static GameObject Door(string name, int num)
    {
        return Placed<door_open>(name, null, Vector3.zero, k => k.door_num = num,
            typeof(SkeletonAnimation), typeof(AudioSource), typeof(BoxCollider2D)).gameObject;
    }

    static bool Icon(GameObject m, int i) { return m.transform.GetChild(i).gameObject.activeSelf; }

    [Fact]
    public void A_key_shows_in_key_manager_and_opens_a_door_which_uses_it_up()
    {
        GameObject d = Player();
        GameObject m = Keys();
        GameObject key = Key("key", 1), door = Door("door", 1);
        key.SetActive(true); door.SetActive(true);
        UnityHost.Step();
        // Taking key 1 sets Global.key and key_num, shows icon 0 and plays get. Its event_end
        // turns the key off.
        UnityHost.Trigger(key, d);
        Assert.True(Global.key);
        Assert.Equal(1, Global.key_num);
        Assert.True(Icon(m, 0));
        Assert.Equal("get", Anim(key));
        Assert.Equal(1, Plays(key));
        Raise(key, "event_end");
        Assert.False(key.activeSelf);
        // Door 1 matches key_num, so it uses up the key, hides icon 0 and records open_door_num
        // before it opens.
        UnityHost.Collide(door, d);
        Assert.False(Global.key);
        Assert.False(Icon(m, 0));
        Assert.Equal(1, Global.open_door_num);
        Assert.Equal("open", Anim(door));
        Raise(door, "event_end");
        Assert.False(door.activeSelf);
    }

    [Fact]
    public void A_locked_door_stays_shut_without_a_key_and_a_held_key_blocks_the_next()
    {
        GameObject d = Player();
        Keys();
        GameObject door = Door("door", 1);
        door.SetActive(true);
        UnityHost.Collide(door, d);
        Assert.Null(Anim(door));
        // Holding key 1 blocks key 2: key_num stays 1 and the second key does not react.
        Global.key = true;
        Global.key_num = 1;
        GameObject key = Key("key", 2);
        key.SetActive(true);
        UnityHost.Trigger(key, d);
        Assert.Equal(1, Global.key_num);
        Assert.Null(Anim(key));
    }

    [Fact]
    public void The_boss_key_shows_and_opens_only_the_boss_door()
    {
        GameObject d = Player();
        GameObject m = Keys();
        // The boss pair uses number 0 and is told apart by the boss_ object names.
        GameObject bossDoor = Door("boss_door", 0), door = Door("door", 1), bossKey = Key("boss_key", 0);
        bossDoor.SetActive(true); door.SetActive(true); bossKey.SetActive(true);
        UnityHost.Collide(bossDoor, d);
        Assert.Null(Anim(bossDoor));
        UnityHost.Trigger(bossKey, d);
        Assert.True(Global.boss_key && Global.boss_key_bool);
        Assert.True(Icon(m, 1));
        // The boss key sets boss_key and boss_key_bool but not Global.key, so the plain door stays
        // shut.
        Assert.False(Global.key);
        UnityHost.Collide(door, d);
        Assert.Null(Anim(door));
        UnityHost.Collide(bossDoor, d);
        Assert.Equal("open", Anim(bossDoor));
        // Opening the boss door clears boss_key and sets boss_door_bool.
        Assert.False(Global.boss_key);
        Assert.True(Global.boss_door_bool);
        Assert.False(Icon(m, 1));
    }

    [Fact]
    public void Taken_keys_and_opened_doors_stay_gone_and_held_keys_show_on_load()
    {
        // These globals record key 1 and the boss key as taken, door 1 and the boss door as
        // opened, and both keys as still held, so both icons show on wake.
        Global.key_num = 1; Global.open_door_num = 1; Global.boss_key_bool = true; Global.boss_door_bool = true;
        Global.key = true; Global.boss_key = true;
        GameObject m = Keys();
        Assert.True(Icon(m, 0) && Icon(m, 1));
        GameObject[] gone = { Key("key", 1), Door("door", 1), Key("boss_key", 0), Door("boss_door", 0) };
        // Each recorded object turns itself off during SetActive(true).
        foreach (GameObject g in gone) { g.SetActive(true); Assert.False(g.activeSelf); }
        // Nothing is recorded for number 2, so that key and door stay active.
        GameObject next = Key("key", 2), nextDoor = Door("door", 2);
        next.SetActive(true); nextDoor.SetActive(true);
        Assert.True(next.activeSelf && nextDoor.activeSelf);
    }

    // ----- levers, jails and chests -----

    static GameObject Cell(int num)
    {
        GameObject cell = Obj("cell");
        // The lever is child 0 and the jail child 1 of the cell, linked by the same lever_num.
        // jail_col under the jail receives the hits.
        GameObject lv = Placed<lever>("lever", cell, Vector3.zero, l => l.lever_num = num,
            typeof(SkeletonAnimation), typeof(AudioSource), typeof(BoxCollider2D)).gameObject;
        GameObject j = Placed<jail>("jail", cell, Vector3.zero, l => l.lever_num = num, typeof(SkeletonAnimation)).gameObject;
        Obj("jail_col", j, typeof(BoxCollider2D), typeof(jail_col));
        lv.SetActive(true); j.SetActive(true);
        UnityHost.Step();
        return cell;
    }

    [Fact]
    public void A_pulled_lever_opens_its_jail_and_stays_pulled()
    {
        // A true entry in lever_bool marks an unpulled lever, and pulling clears it.
        Global.lever_bool[3] = true;
        GameObject weapon = Child(Player(), "Weapon_hitbox");
        GameObject cell = Cell(3);
        GameObject lv = cell.transform.GetChild(0).gameObject, j = cell.transform.GetChild(1).gameObject;
        Assert.Equal("idle", Anim(lv));
        Assert.Equal("idle", Anim(j));
        UnityHost.Trigger(lv, weapon);
        Assert.False(Global.lever_bool[3]);
        Assert.Equal(1, Plays(lv));
        Assert.Equal("open", Anim(lv));
        Assert.Equal("open", Anim(j));
        Raise(j, "open_end");
        Assert.Equal("open_idle", Anim(j));
        // Further hits on the pulled lever or on the open jail's collider change nothing.
        UnityHost.Trigger(lv, weapon);
        Assert.Equal(1, Plays(lv));
        UnityHost.Trigger(j.transform.GetChild(0).gameObject, weapon);
        Assert.Equal("open_idle", Anim(j));
        // Global.lever_bool[3] stays false across Reset, so a rebuilt cell starts with both parts
        // in open_idle.
        UnityHost.Reset();
        GameObject again = Cell(3);
        Assert.Equal("open_idle", Anim(again.transform.GetChild(0).gameObject));
        Assert.Equal("open_idle", Anim(again.transform.GetChild(1).gameObject));
    }

    [Fact]
    public void The_jail_shakes_when_hit_and_only_a_weapon_counts()
    {
        Global.lever_bool[0] = true;
        GameObject d = Player();
        GameObject j = Cell(0).transform.GetChild(1).gameObject;
        GameObject col = j.transform.GetChild(0).gameObject;
        // Her body touching jail_col is ignored; only Weapon_hitbox makes the jail shake.
        UnityHost.Trigger(col, d);
        Assert.Equal("idle", Anim(j));
        UnityHost.Trigger(col, Child(d, "Weapon_hitbox"));
        Assert.Equal("hurt", Anim(j));
        Raise(j, "hurt_end");
        Assert.Equal("idle", Anim(j));
    }

    /// <summary>effect_manager as a stage holds it: soul pools (1), hit effects (2), stones and equipment (3).</summary>
    static GameObject Effects()
    {
        GameObject em = Obj("effect_manager");
        Obj("die", em);
        GameObject souls = Obj("soul", em);
        // There are four soul pools of 20 inactive souls each, and soul_sound sits after them at
        // index 4.
        for (int p = 0; p < 4; p++) { GameObject pool = Obj("soul_" + p, souls); for (int i = 0; i < 20; i++) Hidden("soul", pool); }
        Obj("soul_sound", souls);
        GameObject hits = Obj("hit", em);
        for (int i = 0; i < 10; i++) Obj("hit_effect", hits, typeof(SkeletonAnimation), typeof(AudioSource), typeof(effect_end));
        GameObject items = Obj("item", em);
        GameObject stones = Obj("reinforce", items), revival = Obj("revival", items), equip = Obj("equipment_manager", items);
        for (int i = 0; i < 5; i++) Hidden("reinforce_stone", stones);
        for (int i = 0; i < 3; i++) Hidden("revival_stone", revival);
        for (int i = 0; i < 3; i++) Hidden("equipment", equip, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(item_get));
        return em;
    }

    static int Active(GameObject em, params int[] path)
    {
        // The path is read as child indices from em; for example, (3, 0) reaches the reinforce
        // stones.
        Transform t = em.transform;
        foreach (int i in path) t = t.GetChild(i);
        int n = 0;
        // Only direct children whose own activeSelf is on are counted; grandchildren and the
        // parents' state are ignored.
        foreach (Transform c in t) if (c.gameObject.activeSelf) n++;
        return n;
    }

    static GameObject Chest(int num, int soul, int item)
    {
        return Placed<Treasure_Box>("Treasure_Box", null, new Vector3(3, 1, 0), b =>
        {
            // item_kind 0 with item_num 4 ties the drop to Global.myWeapon_int[4]. With both stone
            // values at 100, the tests see one stone of each kind.
            b.box_num = num; b.soul = soul; b.item_kind = 0; b.item_num = item; b.reinforce_stone_pro = 100; b.revival_stone_pro = 100;
        }, typeof(SkeletonAnimation), typeof(AudioSource), typeof(BoxCollider2D)).gameObject;
    }

    [Fact]
    public void A_chest_opens_on_its_fourth_hit_drops_its_loot_and_stays_open()
    {
        // A true entry marks a closed chest and opening clears it, so all ten chests start closed.
        for (int i = 0; i < 10; i++) Global.Treasure_Box_bool[i] = true;
        GameObject weapon = Child(Player(), "Weapon_hitbox");
        // -1 leaves weapon 4 unowned, so the chest drops the equipment itself.
        Global.myWeapon_int[4] = -1;
        GameObject em = Effects();
        GameObject chest = Chest(2, 157, 4);
        chest.SetActive(true);
        UnityHost.Step();
        // The first three weapon hits only play hurt, and each shows one hit effect.
        for (int hit = 1; hit <= 3; hit++)
        {
            UnityHost.Trigger(chest, weapon);
            Assert.Equal("hurt", Anim(chest));
            Raise(chest, "hurt_end");
            Assert.Equal("idle", Anim(chest));
        }
        Assert.Equal(3, Active(em, 2));
        UnityHost.Trigger(chest, weapon);
        Assert.Equal("open", Anim(chest));
        // The loot is released on sound_box_open, not on the fourth hit.
        Raise(chest, "sound_box_open");
        Assert.False(Global.Treasure_Box_bool[2]);
        Assert.Equal(Vector2.zero, chest.GetComponent<BoxCollider2D>().size);
        Assert.Equal(1, Plays(chest));
        Assert.Equal(1, Active(em, 3, 0));
        Assert.Equal(1, Active(em, 3, 1));
        // The first equipment object is reused with item_num 4 at the chest's position (3,1).
        Transform gear = em.transform.GetChild(3).GetChild(2).GetChild(0);
        Assert.True(gear.gameObject.activeSelf);
        Assert.Equal(4, gear.GetComponent<item_get>().item_num);
        Assert.Equal(new Vector3(3, 1, 0), gear.localPosition);
        // 157 souls: one 125, one 25, one 5 and two 1s.
        Assert.Equal(new[] { 2, 1, 1, 1 }, new[] { Active(em, 1, 0), Active(em, 1, 1), Active(em, 1, 2), Active(em, 1, 3) });
        Raise(chest, "open_end");
        Assert.False(chest.activeSelf);
        // Treasure_Box_bool[2] is now false, so a new chest 2 turns itself off when activated.
        GameObject again = Chest(2, 157, 4);
        again.SetActive(true);
        Assert.False(again.activeSelf);
    }

    [Fact]
    public void An_owned_item_drops_as_a_reinforce_stone_instead()
    {
        for (int i = 0; i < 10; i++) Global.Treasure_Box_bool[i] = true;
        Player();
        // 0 marks weapon 4 as owned, so its drop becomes a second reinforce stone, and soul 0
        // drops no souls.
        Global.myWeapon_int[4] = 0;
        GameObject em = Effects();
        GameObject chest = Chest(0, 0, 4);
        chest.SetActive(true);
        UnityHost.Step();
        // Raising the event directly skips the four hits.
        Raise(chest, "sound_box_open");
        Assert.Equal(2, Active(em, 3, 0));
        Assert.Equal(0, Active(em, 3, 2));
        Assert.Equal(0, Active(em, 1, 0));
    }

    // ----- ambient effects -----

    static GameObject Ambient<TManager, TEffect>(int count) where TManager : Component where TEffect : Component
    {
        GameObject cam = MainCamera();
        // The spawn ranges asserted below are relative to this camera position, (20,5).
        cam.transform.localPosition = new Vector3(20, 5, -10);
        // The manager is built hidden and added after its children, so it finds every effect on
        // wake; count sets the pool size.
        GameObject m = Hidden(typeof(TManager).Name);
        for (int i = 0; i < count; i++) Obj("effect", m, typeof(SkeletonAnimation), typeof(TEffect));
        m.AddComponent<TManager>();
        m.SetActive(true);
        return m;
    }

    static int Shown(GameObject m) { int n = 0; foreach (Transform c in m.transform) if (c.gameObject.activeSelf) n++; return n; }

    [Fact]
    public void Light_spawns_around_the_camera_on_its_timer()
    {
        Global.stage_num = 1;
        GameObject m = Ambient<light_manager, light_effect>(3);
        Assert.Equal(0, Shown(m));
        UnityHost.Step();
        Assert.Equal(1, Shown(m));
        GameObject fx = m.transform.GetChild(0).gameObject;
        Vector3 p = fx.transform.localPosition;
        // Lights appear within 10 of the camera's x of 20, and between 1.4 and 5 high.
        Assert.InRange(p.x, 10f, 30f);
        Assert.InRange(p.y, 1.4f, 5f);
        Assert.InRange(fx.transform.localScale.x, 0.6f, 1.19f);
        Assert.InRange(fx.GetComponent<SkeletonAnimation>().skeleton.a, 0.4f, 0.99f);
        Assert.Contains(Anim(fx), new[] { "1", "2" });
        // All three lights show within 120 steps. event_end hides one, and the manager reuses that
        // same object within 60 steps.
        Assert.True(UnityHost.StepUntil(() => Shown(m) == 3, 120));
        UnityHost.Step();
        Raise(fx, "event_end");
        Assert.Equal(2, Shown(m));
        Assert.True(UnityHost.StepUntil(() => fx.activeSelf, 60));
    }

    [Fact]
    public void Leaves_fall_from_above_the_camera()
    {
        Global.stage_num = 3;
        GameObject m = Ambient<leaf_manager, leaf_effect>(2);
        UnityHost.Step();
        GameObject fx = m.transform.GetChild(0).gameObject;
        // With the camera at y 5, leaves start between 2 and 4.9 above it.
        Assert.InRange(fx.transform.localPosition.y, 7f, 9.9f);
        Assert.InRange(fx.transform.localScale.x, 1f, 1.49f);
        Assert.Equal("1", Anim(fx));
        Assert.True(UnityHost.StepUntil(() => Shown(m) == 2, 100));
    }

    [Fact]
    public void Castle_lights_run_only_on_castle_stages()
    {
        // Stage 6 runs the castle lights. After Reset, stage 5 shows neither lights nor leaves
        // across 120 steps.
        Global.stage_num = 6;
        GameObject castle = Ambient<castle_light_manager, castle_light_effect>(1);
        UnityHost.Step();
        Assert.Equal(1, Shown(castle));
        Assert.Equal("1", Anim(castle.transform.GetChild(0).gameObject));
        UnityHost.Reset();
        GameObject light = Ambient<light_manager, light_effect>(1), leaf = Ambient<leaf_manager, leaf_effect>(1);
        Global.stage_num = 5;
        UnityHost.Step(120);
        Assert.Equal(0, Shown(light) + Shown(leaf));
    }
}
