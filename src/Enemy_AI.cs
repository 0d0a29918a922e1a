/*
 * Runs the behaviour of one enemy whose type is chosen by its GameObject name. Name-keyed tables
 * set its HP, soul reward, drop table, speeds, melee reach and the set of pattern coroutines it
 * may pick. A string state in Enemy_state is shared by the wandering loop, the pattern coroutines
 * and the hit handlers, and each of them polls it every frame to decide whether to keep going.
 * Routines never move the body directly: they write HorizontalMotion, MoveSpeed and MoveSpeed_y,
 * and FixedUpdate turns these into the Rigidbody2D velocity. Spine animation events call back into
 * OnEvent to start lunges, fire pooled shots and play sounds, and on event_end they hand control
 * back to ad(), which picks the next pattern. On death it activates pooled effect, drop and soul
 * objects under effect_manager, advances quests and deactivates itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;

/// <summary>
/// Coroutines here are started and stopped by their method-name string. Renaming a pattern_N method
/// or any other coroutine method therefore breaks pattern_select, OnEvent and the StopCoroutine
/// calls at run time, without a compile error.
/// </summary>
public class Enemy_AI : MonoBehaviour
{
    /// <summary>
    /// Awake fills these by scene object name, replacing anything assigned in the inspector.
    /// </summary>
    public GameObject _Dorothy;
    public GameObject shot_manager;
    public GameObject effect_manager;
    public GameObject _quest;
    public GameObject _GM;
    /// <summary>
    /// Cached transforms of the two pool holders. Their children are addressed by index, so the
    /// child order under each manager is part of the contract with OnEvent, hit and die.
    /// </summary>
    Transform _shot_manager, _effect_manager;

    public AudioSource audio_s;
    /// <summary>
    /// The code reads indices 2, 3 and 4. All sounds share one AudioSource, so each new clip
    /// replaces the one that was playing.
    /// </summary>
    public AudioClip[] _audio = new AudioClip[6];

    Rigidbody2D Enemybody;
    /// <summary>
    /// FixedUpdate sets velocity x to HorizontalMotion * MoveSpeed. HorizontalMotion is kept at -1,
    /// 0 or 1, and a negative MoveSpeed is how knockback is expressed. direction is written only by
    /// Direction().
    /// </summary>
    public float MoveSpeed, HorizontalMotion, Vertical, direction;

    /// <summary>
    /// Holds the three pattern numbers for this type. pattern_select gives every distinct value the
    /// same odds, so a repeated entry adds no weight. A name with no table entry keeps the array's
    /// default zeros and only ever runs pattern_0.
    /// </summary>
    int[] pattern = new int[3];
    public SkeletonAnimation skeletonAnimation;
    TrackEntry trackEntry;
    float statetime;
    /// <summary>
    /// Shared state string. The values used are idle (wandering), ad (pattern being chosen), chase,
    /// search, run_away, guard, attack and hit. Loops poll it every frame, so another routine
    /// writing hit is what makes a running loop break out.
    /// </summary>
    public string Enemy_state;
    /// <summary>
    /// Counts frames spent in the search state. The pacing direction flips when the count modulo
    /// 300 is 1 or 151, so one full sweep lasts 300 frames.
    /// </summary>
    int search_time;
    int pattern_ran;
    bool patternbool;
    string pattern_name;
    /// <summary>
    /// Name cached in Awake. short_attack_select and guard_hit compare against this copy, while
    /// other methods read name directly.
    /// </summary>
    string obname;
    /// <summary>
    /// Toggled each time pattern_2 starts. While it is true, event_end sends the enemy straight
    /// into another pattern_2 instead of resting.
    /// </summary>
    bool double_attack_bool;
    /// <summary>
    /// Armed by pattern_3 before a charge. raid() consumes it to double the next move-start speed
    /// once.
    /// </summary>
    bool raid_bool;

    /// <summary>
    /// Scratch values for the flying patterns (distance and its L1-normalised parts) and the latest
    /// target point from dorothy_trans. dorothy_y already includes a lift of 0.5 over Dorothy's
    /// origin.
    /// </summary>
    float disx, disy, unitx, unity, MoveSpeed_y, dorothy_x, dorothy_y;
    /// <summary>
    /// Starting height, read once in Awake. pattern_12 climbs back to it before and after each
    /// dive.
    /// </summary>
    float fly_y;
    /// <summary>
    /// Pause in seconds after an attack before the next pattern. short_attack_select resets it to
    /// 0.8, so the longer per-type values from monster_init_data only last for enemies that attack
    /// through long_attack_select.
    /// </summary>
    float attack_turm;
    /// <summary>
    /// Horizontal reach that starts a melee attack. The range checks use a strict &lt;, so an
    /// unlisted name that keeps the default 0 never starts a melee attack.
    /// </summary>
    float attack_start_dis;

    /// <summary>
    /// Magnitude of the x scale, read in Awake. Facing is written as -HorizontalMotion * scale, so
    /// a positive x scale goes with moving left.
    /// </summary>
    public float scale;
    /// <summary>
    /// Selects the drop table in die(): -1 means no table. Tables 0 and 1 roll (stage + 2) in 200,
    /// and table 2 rolls (stage + 10) in 200.
    /// </summary>
    int item_num = -1;
    public int HP, soul;
    float die_effect_size;
    /// <summary>
    /// Per-mille chances, set by item_pro from the stage number and rolled in die().
    /// </summary>
    int reinforce_pro;
    int revival_pro;

    /// <summary>
    /// Read once in Start, and only for mimic. true gives a positive x scale, which under this
    /// class's facing rule is the left-moving side.
    /// </summary>
    public bool mimic_left;

    /// <summary>
    /// Loads the tables that depend only on the name, so they exist before Start. HP, speed and
    /// drop chances wait for Start. The scene must contain objects named Dorothy, shot_manager,
    /// effect_manager, quest and Gm. A missing shot_manager or effect_manager throws right here,
    /// and the others fail when first used.
    /// </summary>
    void Awake()
    {
        // Taken before Start applies the mimic flip, so it keeps the sign the object was placed
        // with.
        scale = transform.localScale.x;
        obname = this.transform.name;
        this.Vertical = 0;
        attack_turm = 0.8f;
        fly_y = transform.localPosition.y;

        _Dorothy = GameObject.Find("Dorothy");

        shot_manager = GameObject.Find("shot_manager");
        effect_manager = GameObject.Find("effect_manager");
        _quest = GameObject.Find("quest");
        _GM = GameObject.Find("Gm");

        _effect_manager = effect_manager.transform;
        _shot_manager = shot_manager.transform;

        this.Enemybody = GetComponent<Rigidbody2D>();
        this.skeletonAnimation = GetComponent<SkeletonAnimation>();
        audio_s = GetComponent<AudioSource>();

        monster_pattern();
        monster_attack_start_dis();
    }

    /// <summary>
    /// Stats and drop chances come first. Motion is then zeroed, and monster_speed loads the base
    /// walking speed. Names missing from that table keep the MoveSpeed set in the inspector.
    /// </summary>
    void Start()
    {
        monster_init_data();
        item_pro();
        MoveSpeed_y = 0;
        HorizontalMotion = 0;
        monster_speed();
        Enemy_state = "idle";

        // The mimic's facing is fixed by an inspector flag, not by where Dorothy stands.
        if (transform.name == "mimic")
        {
            if (mimic_left)
            {
                transform.localScale = new Vector3(scale, scale, 1);
            }
            else
            {
                transform.localScale = new Vector3(-scale, scale, 1);
            }
        }

        // Enemies tagged Stay_enemy, and bird, rabbit and mimic, do not start wandering here. They
        // stay still until ad() or, for rabbit, rabbit_tum starts something.
        if (tag != "Stay_enemy")
        {
            if (this.transform.name != "bird" && this.transform.name != "rabbit" && this.transform.name != "mimic")
            {
                StartCoroutine("moveran");
            }
        }

        // Start runs once per component, so this subscription is made only once even when a pooled
        // enemy is disabled and enabled again.
        skeletonAnimation.state.Event += OnEvent;
    }
    /// <summary>
    /// Puts a pooled enemy back to the state of a fresh one. It restores HP, soul and the type's
    /// attack pause, zeroes motion, returns to idle, re-enables the first child and ends every
    /// running coroutine, including wandering and any pattern.
    /// </summary>
    void OnDisable()
    {
        monster_init_data();
        MoveSpeed = 0;
        MoveSpeed_y = 0;
        HorizontalMotion = 0;
        Enemy_state = "idle";
        transform.GetChild(0).gameObject.SetActive(true);
        StopAllCoroutines();
    }

    /// <summary>
    /// Handles Spine animation events by name. Move-start events set a lunge speed, move_end stops
    /// it, shot events launch a pooled projectile, sound events play a clip, and event_end closes
    /// an attack. Event names not listed here are ignored.
    /// </summary>
    void OnEvent(TrackEntry trackEntry, Spine.Event e)
    {
        switch (e.Data.name)
        {
            // Ends an attack: motion stops, then either a second pattern_2 starts at once or
            // attack_tum rests before ad() picks again. Under pattern_2 the flag alternates, so
            // the first event_end sees true and chains, and the second sees false and rests.
            // monster_pattern only rewrites the same table values for this name.
            case "event_end":
                HorizontalMotion = 0;
                monster_pattern();
                if (double_attack_bool)
                {
                    monster_ad_speed();
                    skeletonAnimation.AnimationState.SetAnimation(0, "walk", true);
                    StartCoroutine("pattern_2");
                }
                else
                {
                    StartCoroutine("attack_tum");
                }
                break;
            // Rabbit hops are ended by its walk animation. Wandering is stopped by name, and
            // rabbit_tum pauses before deciding what to do next.
            case "rabbit_walk_end":
                StopCoroutine("moveran");
                StartCoroutine("rabbit_tum");
                break;

            // Lunge speeds are absolute and replace MoveSpeed. The sign of HorizontalMotion, which
            // the pattern set toward Dorothy, gives the direction.
            case "rat_attack_move_start":
                MoveSpeed = 2.2f;
                break;
            case "rabbit_attack_move_start":
                MoveSpeed = 2.5f;
                break;
            case "goblin_attack_1_move_start":
                audio_s.clip = _audio[2];
                sound_play();
                MoveSpeed = 1.7f;
                break;
            case "goblin_attack_2_move_start":
                audio_s.clip = _audio[2];
                sound_play();
                MoveSpeed = 2f;
                break;
            case "dog_attack_move_start":
                MoveSpeed = 2.5f;
                audio_s.clip = _audio[2];
                sound_play();
                // raid() doubles the speed just set only when pattern_3 armed raid_bool. For
                // example, the dog's 2.5 becomes 5 for a charge that began from up to twice its
                // normal reach.
                raid();
                break;
            case "orc_attack_1_move_start":
                MoveSpeed = 5f;
                break;
            case "orc_attack_2_move_start":
                MoveSpeed = 3f;
                break;
            case "orc_attack_3_move_start":
                MoveSpeed = 4f;
                break;
            case "lizardman_spear_attack_1_move_start":
                MoveSpeed = 4f;
                audio_s.clip = _audio[2];
                sound_play();
                break;
            case "lizardman_spear_attack_2_move_start":
                MoveSpeed = 5f;
                audio_s.clip = _audio[2];
                sound_play();
                break;
            case "lizardman_sword_attack_1_move_start":
                MoveSpeed = 3f;
                audio_s.clip = _audio[2];
                sound_play();
                break;
            case "lizardman_sword_attack_2_move_start":
                MoveSpeed = 5f;
                audio_s.clip = _audio[2];
                sound_play();
                break;
            case "snake_attack_move_start":
                MoveSpeed = 5f;
                audio_s.clip = _audio[2];
                sound_play();
                break;
            case "greenman_attack_1_move_start":
                MoveSpeed = 5f;
                audio_s.clip = _audio[2];
                sound_play();
                break;
            case "greenman_attack_2_move_start":
                MoveSpeed = 7f;
                audio_s.clip = _audio[2];
                sound_play();
                break;
            case "sword_attack_1_move_start":
                MoveSpeed = 5f;
                audio_s.clip = _audio[2];
                sound_play();
                break;
            case "sword_attack_2_move_start":
                MoveSpeed = 7f;
                audio_s.clip = _audio[2];
                sound_play();
                break;
            case "slime_attack_1_move_start":
                MoveSpeed = 3f;
                audio_s.clip = _audio[2];
                sound_play();
                break;
            case "slime_attack_2_move_start":
                MoveSpeed = 7f;
                audio_s.clip = _audio[2];
                sound_play();
                break;
            case "wolf_attack_1_move_start":
                MoveSpeed = 3f;
                raid();
                break;
            case "wolf_attack_2_move_start":
                MoveSpeed = 5f;
                raid();
                break;
            case "bee_attack_move_start":
                MoveSpeed = 3f;
                raid();
                break;
            case "worrior_axe_attack_1_move_start":
                MoveSpeed = 4f;
                raid();
                break;
            case "worrior_axe_attack_2_move_start":
                MoveSpeed = 4f;
                raid();
                break;
            case "worrior_axe_attack_3_move_start":
                MoveSpeed = 5f;
                raid();
                break;
            case "worrior_shield_attack_move_start":
                MoveSpeed = 3f;
                break;
            case "flyingmonkey_side_attack_1_move_start":
                MoveSpeed = 6f;
                raid();
                break;
            case "flyingmonkey_side_attack_2_move_start":
                MoveSpeed = 7f;
                raid();
                break;
            case "mimic_attack_1_move_start":
                MoveSpeed = 3f;
                break;
            case "mimic_attack_2_move_start":
                MoveSpeed = 3.5f;
                break;

            // Ends any lunge. MoveSpeed stays 0 until a pattern, or the ad() call at the end of
            // attack_tum, sets it again.
            case "move_end":
                MoveSpeed = 0;
                break;
            // Shots come from pools under shot_manager, one child per projectile kind, searched
            // over their first four children. The first inactive one gets its start point through
            // Enemy_shot and is activated. If all four are in flight, no shot is fired and no
            // sound plays.
            case "corn_attack":
                for (int i = 0; i < 4; i++)
                {
                    if (!_shot_manager.GetChild(0).GetChild(i).gameObject.activeSelf)
                    {
                        _shot_manager.GetChild(0).GetChild(i).gameObject.GetComponent<Enemy_shot>().x = this.transform.localPosition.x;
                        _shot_manager.GetChild(0).GetChild(i).gameObject.GetComponent<Enemy_shot>().y = this.transform.localPosition.y;
                        _shot_manager.GetChild(0).GetChild(i).gameObject.SetActive(true);
                        break;
                    }
                }
                break;
            case "goblin_shot":
                for (int i = 0; i < 4; i++)
                {
                    if (!_shot_manager.GetChild(1).GetChild(i).gameObject.activeSelf)
                    {
                        // For enemies that attack through pattern_30 or pattern_31,
                        // HorizontalMotion is left opposite to the facing, so -HorizontalMotion
                        // puts the spawn point on Dorothy's side. With Dorothy to the right,
                        // HorizontalMotion is -1 and the shot appears 0.2 to the right.
                        _shot_manager.GetChild(1).GetChild(i).gameObject.GetComponent<Enemy_shot>().x = this.transform.localPosition.x + 0.2f * -HorizontalMotion;
                        _shot_manager.GetChild(1).GetChild(i).gameObject.GetComponent<Enemy_shot>().y = this.transform.localPosition.y + 0.6f;
                        _shot_manager.GetChild(1).GetChild(i).gameObject.SetActive(true);
                        audio_s.clip = _audio[2];
                        sound_play();
                        break;
                    }
                }
                break;
            case "undine_shot":
                for (int i = 0; i < 4; i++)
                {
                    if (!_shot_manager.GetChild(2).GetChild(i).gameObject.activeSelf)
                    {
                        _shot_manager.GetChild(2).GetChild(i).gameObject.GetComponent<Enemy_shot>().x = this.transform.localPosition.x + 0.2f * -HorizontalMotion;
                        _shot_manager.GetChild(2).GetChild(i).gameObject.GetComponent<Enemy_shot>().y = this.transform.localPosition.y + 0.8f;
                        _shot_manager.GetChild(2).GetChild(i).gameObject.SetActive(true);
                        audio_s.clip = _audio[2];
                        sound_play();
                        break;
                    }
                }
                break;
            case "flyingbow_shot":
                for (int i = 0; i < 4; i++)
                {
                    if (!_shot_manager.GetChild(3).GetChild(i).gameObject.activeSelf)
                    {
                        _shot_manager.GetChild(3).GetChild(i).gameObject.GetComponent<Enemy_shot>().x = this.transform.localPosition.x + 0.2f * -HorizontalMotion;
                        _shot_manager.GetChild(3).GetChild(i).gameObject.GetComponent<Enemy_shot>().y = this.transform.localPosition.y;
                        _shot_manager.GetChild(3).GetChild(i).gameObject.SetActive(true);
                        audio_s.clip = _audio[2];
                        sound_play();
                        break;
                    }
                }
                break;
            // Shares the child-3 pool with flyingbow_shot, so the two compete for the same four
            // objects. The wizard and monkey shots likewise draw on the pools at children 1 and 2.
            case "worrior_shot":
                for (int i = 0; i < 4; i++)
                {
                    if (!_shot_manager.GetChild(3).GetChild(i).gameObject.activeSelf)
                    {
                        _shot_manager.GetChild(3).GetChild(i).gameObject.GetComponent<Enemy_shot>().x = this.transform.localPosition.x + 0.4f * -HorizontalMotion;
                        _shot_manager.GetChild(3).GetChild(i).gameObject.GetComponent<Enemy_shot>().y = this.transform.localPosition.y + 0.7f;
                        _shot_manager.GetChild(3).GetChild(i).gameObject.SetActive(true);
                        break;
                    }
                }
                break;
            case "wizard_attack_1_shot":
                for (int i = 0; i < 4; i++)
                {
                    if (!_shot_manager.GetChild(2).GetChild(i).gameObject.activeSelf)
                    {
                        _shot_manager.GetChild(2).GetChild(i).gameObject.GetComponent<Enemy_shot>().x = this.transform.localPosition.x + 0.4f * -HorizontalMotion;
                        _shot_manager.GetChild(2).GetChild(i).gameObject.GetComponent<Enemy_shot>().y = this.transform.localPosition.y + 0.7f;
                        _shot_manager.GetChild(2).GetChild(i).gameObject.SetActive(true);
                        break;
                    }
                }
                break;
            case "wizard_attack_2_shot":
                for (int i = 0; i < 4; i++)
                {
                    if (!_shot_manager.GetChild(1).GetChild(i).gameObject.activeSelf)
                    {
                        _shot_manager.GetChild(1).GetChild(i).gameObject.GetComponent<Enemy_shot>().x = this.transform.localPosition.x + 0.4f * -HorizontalMotion;
                        _shot_manager.GetChild(1).GetChild(i).gameObject.GetComponent<Enemy_shot>().y = this.transform.localPosition.y + 0.7f;
                        _shot_manager.GetChild(1).GetChild(i).gameObject.SetActive(true);
                        break;
                    }
                }
                break;
            case "monkey_shot":
                for (int i = 0; i < 4; i++)
                {
                    if (!_shot_manager.GetChild(2).GetChild(i).gameObject.activeSelf)
                    {
                        _shot_manager.GetChild(2).GetChild(i).gameObject.GetComponent<Enemy_shot>().x = this.transform.localPosition.x + 0.4f * -HorizontalMotion;
                        _shot_manager.GetChild(2).GetChild(i).gameObject.GetComponent<Enemy_shot>().y = this.transform.localPosition.y + 1f;
                        _shot_manager.GetChild(2).GetChild(i).gameObject.SetActive(true);
                        break;
                    }
                }
                break;

            // Sound-only events. Clips 2, 3 and 4 are shared across many enemy types, and
            // sound_play stays silent while the global sound flag is off.
            case "sound_rat_attack":
                audio_s.clip = _audio[2];
                sound_play();
                break;
            case "sound_corn_attack":
                audio_s.clip = _audio[2];
                sound_play();
                break;
            case "sound_rabbit_attack":
                audio_s.clip = _audio[2];
                sound_play();
                break;
            case "sound_orc_attack":
                audio_s.clip = _audio[2];
                sound_play();
                break;
            case "sound_orc_attack_3":
                audio_s.clip = _audio[3];
                sound_play();
                break;
            case "sound_orc_step":
                audio_s.clip = _audio[4];
                sound_play();
                break;
            case "sound_plant_attack":
                audio_s.clip = _audio[2];
                sound_play();
                break;
            case "sound_mimic_attack":
                audio_s.clip = _audio[2];
                sound_play();
                break;
            case "sound_mimic_step":
                audio_s.clip = _audio[3];
                sound_play();
                break;
        }
    }

    /// <summary>
    /// Per-mille drop chances rise with the stage. At stage 4 the reinforce stone chance is 70 in
    /// 1000 and the revival chance is 14 in 1000. die() rolls Random.Range(0, 1000) against each of
    /// them.
    /// </summary>
    void item_pro()
    {
        reinforce_pro = 50 + GlobalMember.Global.stage_num * 5;
        revival_pro = 10 + GlobalMember.Global.stage_num;
    }

    /// <summary>
    /// Doubles the lunge speed once per arming. Clearing raid_bool means any later move-start runs
    /// at its normal speed until pattern_3 arms it again.
    /// </summary>
    void raid()
    {
        if (raid_bool)
        {
            MoveSpeed *= 2;
            raid_bool = false;
        }
    }

    /// <summary>
    /// After a 0.4 s idle pause, the chase speed is loaded and the state decides what follows. idle
    /// resumes wandering, hit stops here, and any other state restarts the walk loop so a running
    /// pattern moves at that speed.
    /// </summary>
    public IEnumerator rabbit_tum()
    {
        skeletonAnimation.AnimationState.SetAnimation(0, "idle", true);
        yield return YieldInstructionCache.WaitForSeconds(0.4f);
        monster_ad_speed();
        if (Enemy_state == "idle")
        {
            StartCoroutine("moveran");
        }
        else if (Enemy_state == "hit")
        {
            yield break;
        }
        else
        {
            skeletonAnimation.AnimationState.SetAnimation(0, "walk", true);
        }
    }

    /// <summary>
    /// Rest between attacks: bird keeps its walk loop and every other type idles. After attack_turm
    /// seconds the state returns to idle and ad() picks the next pattern. hit and miss stop this
    /// coroutine by name, so being struck during the rest cancels that ad() call.
    /// </summary>
    public IEnumerator attack_tum()
    {
        if (this.transform.name == "bird")
        {
            skeletonAnimation.AnimationState.SetAnimation(0, "walk", true);
        }
        else
        {
            skeletonAnimation.AnimationState.SetAnimation(0, "idle", true);
        }

        yield return null;
        yield return new WaitForSeconds(attack_turm);
        Enemy_state = "idle";
        ad();
    }

    /// <summary>
    /// Wander loop driven by frame count. In each 360-frame cycle it walks left for frames 0-88,
    /// stands for 89-178, walks right for 179-268 and stands for 269-359, then repeats. Any state
    /// other than idle breaks both loops and ends the coroutine; ad, hit and the rabbit event also
    /// stop it by name. The walking speed is whatever MoveSpeed holds, normally the base value from
    /// monster_speed.
    /// </summary>
    public IEnumerator moveran()
    {
        while (true)
        {
            if (Enemy_state == "idle")
            {
                int ran = 0;
                while (ran < 360)
                {
                    switch (ran)
                    {
                        case 0:
                            HorizontalMotion = -1;
                            skeletonAnimation.AnimationState.SetAnimation(0, "walk", true);
                            this.transform.localScale = new Vector3(-HorizontalMotion * scale, scale, 1);
                            break;
                        case 89:
                            HorizontalMotion = 0;
                            skeletonAnimation.AnimationState.SetAnimation(0, "idle", true);
                            break;
                        case 179:
                            HorizontalMotion = 1;
                            skeletonAnimation.AnimationState.SetAnimation(0, "walk", true);
                            this.transform.localScale = new Vector3(-HorizontalMotion * scale, scale, 1);
                            break;
                        case 269:
                            HorizontalMotion = 0;
                            skeletonAnimation.AnimationState.SetAnimation(0, "idle", true);
                            break;
                    }
                    if (Enemy_state != "idle")
                    {
                        break;
                    }
                    yield return null;
                    ran++;
                }
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Applies the motion fields on every physics step, replacing any velocity that collisions or
    /// other scripts gave the body in between.
    /// </summary>
    void FixedUpdate()
    {
        WalkMotion();
    }

    /// <summary>
    /// Compares plain local x positions, without the moving-block correction that dorothy_trans
    /// applies. Equal x positions give -1.
    /// </summary>
    void Direction()
    {
        if (_Dorothy.transform.localPosition.x > transform.localPosition.x)
        {
            direction = 1;
        }
        else
        {
            direction = -1;
        }
    }

    /// <summary>
    /// Entry to aggressive behaviour. It marks the state, loads the chase speed and stops wandering
    /// by name, then pattern_select starts a pattern coroutine.
    /// </summary>
    public void ad()
    {
        Enemy_state = "ad";
        monster_ad_speed();
        StopCoroutine("moveran");
        pattern_select();
    }

    /// <summary>
    /// Per-type stats keyed by exact GameObject name. A name not listed keeps whatever HP, soul and
    /// die_effect_size the fields already hold. It also runs in OnDisable, so a pooled enemy comes
    /// back at full HP.
    /// </summary>
    void monster_init_data()
    {
        switch (transform.name)
        {
            case "rat":
                HP = 50;
                die_effect_size = 0.5f;
                soul = 2;
                break;
            case "corn":
                HP = 70;
                die_effect_size = 0.8f;
                soul = 4;
                break;
            case "rabbit":
                HP = 100;
                die_effect_size = 0.5f;
                soul = 5;
                break;
            case "dragonfly":
                HP = 50;
                die_effect_size = 0.5f;
                soul = 3;
                break;
            case "dog":
                HP = 180;
                die_effect_size = 0.5f;
                soul = 6;
                break;
            case "bird":
                HP = 120;
                die_effect_size = 0.5f;
                soul = 7;
                // Only the types that set item_num here have a drop table. Every other type keeps
                // the field's initial -1 and gets no type drop in die().
                item_num = 1;
                break;
            case "goblin":
                HP = 250;
                die_effect_size = 0.5f;
                soul = 9;
                item_num = 0;
                break;
            case "goblin_stone":
                die_effect_size = 0.5f;
                HP = 200;
                soul = 10;
                // This longer pause survives because this type attacks only through
                // long_attack_select, which never resets attack_turm.
                attack_turm = 2.4f;
                item_num = 0;
                break;
            case "orc":
                HP = 800;
                die_effect_size = 1.5f;
                soul = 49;
                item_num = 2;
                break;
            case "spider":
                HP = 100;
                die_effect_size = 0.5f;
                soul = 19;
                break;
            case "lizard_sword":
                HP = 450;
                die_effect_size = 1;
                soul = 18;
                item_num = 0;
                break;
            case "lizard_spear":
                HP = 400;
                die_effect_size = 1;
                soul = 17;
                item_num = 0;
                break;
            case "snake":
                HP = 350;
                die_effect_size = 1;
                soul = 15;
                break;
            case "undine":
                HP = 300;
                die_effect_size = 1;
                soul = 20;
                attack_turm = 2f;
                break;

            case "plant":
                HP = 330;
                die_effect_size = 1;
                soul = 16;
                break;
            case "flyingbow":
                HP = 300;
                die_effect_size = 1;
                soul = 30;
                attack_turm = 1.8f;
                break;
            case "greenman":
                HP = 600;
                die_effect_size = 1;
                soul = 32;
                break;
            case "slime":
                HP = 700;
                die_effect_size = 1;
                soul = 28;
                break;
            case "sword":
                HP = 550;
                die_effect_size = 1;
                soul = 31;
                break;
            case "hawk":
                HP = 250;
                die_effect_size = 1;
                soul = 45;
                break;
            case "wolf":
                HP = 300;
                die_effect_size = 1;
                soul = 45;
                break;
            case "bee":
                HP = 350;
                die_effect_size = 1;
                soul = 45;
                break;
            case "beegroup":
                HP = 300;
                die_effect_size = 1;
                soul = 45;
                break;
            case "crow":
                HP = 250;
                die_effect_size = 1;
                soul = 45;
                break;
            case "worrior_axe":
                HP = 450;
                die_effect_size = 1;
                soul = 45;
                break;
            case "worrior_archer":
                HP = 400;
                die_effect_size = 1;
                soul = 45;
                attack_turm = 1.4f;
                break;
            case "worrior_shield":
                HP = 600;
                die_effect_size = 1;
                soul = 45;
                break;
            case "wizard":
                HP = 350;
                die_effect_size = 1;
                soul = 45;
                break;
            case "monkey_side":
                HP = 600;
                die_effect_size = 1;
                soul = 45;
                break;
            case "monkey_magic":
                HP = 500;
                die_effect_size = 1;
                soul = 45;
                attack_turm = 1.2f;
                break;
            case "mimic":
                HP = 200;
                die_effect_size = 1f;
                soul = 45;
                break;
        }
    }

    /// <summary>
    /// Melee reach per type, set once in Awake. pattern_3 doubles it, so a wolf with 1.2 starts its
    /// charge from 2.4 units away.
    /// </summary>
    void monster_attack_start_dis()
    {
        switch (transform.name)
        {
            case "rat":
                attack_start_dis = 0.7f;
                break;
            case "rabbit":
                attack_start_dis = 1.2f;
                break;
            case "dog":
                attack_start_dis = 1.2f;
                break;
            case "goblin":
                attack_start_dis = 1.2f;
                break;
            case "orc":
                attack_start_dis = 2f;
                break;
            case "lizard_sword":
                attack_start_dis = 1.5f;
                break;
            case "lizard_spear":
                attack_start_dis = 1.8f;
                break;
            case "snake":
                attack_start_dis = 1.2f;
                break;
            case "plant":
                attack_start_dis = 1.7f;
                break;
            case "greenman":
                attack_start_dis = 1.2f;
                break;
            case "slime":
                attack_start_dis = 1.2f;
                break;
            case "sword":
                attack_start_dis = 1.2f;
                break;
            case "wolf":
                attack_start_dis = 1.2f;
                break;
            case "bee":
                attack_start_dis = 1.2f;
                break;
            case "worrior_axe":
                attack_start_dis = 1.5f;
                break;
            case "worrior_shield":
                attack_start_dis = 1.1f;
                break;
            case "monkey_side":
                attack_start_dis = 1.2f;
                break;
            case "mimic":
                attack_start_dis = 1f;
                break;
        }
    }

    /// <summary>
    /// Maps each name to three pattern numbers. 0-4 are walking chase variants, 10-12 airborne
    /// movement, 20-22 fixed-position behaviours and 30-31 ranged attacks. Each value has to name
    /// an existing pattern_N method and lie within 0-40, the range pattern_select draws from.
    /// </summary>
    void monster_pattern()
    {
        switch (transform.name)
        {
            case "rat":
                pattern[0] = 0;
                pattern[1] = 0;
                pattern[2] = 0;
                break;
            case "corn":
                pattern[0] = 20;
                pattern[1] = 20;
                pattern[2] = 20;
                break;
            case "rabbit":
                pattern[0] = 0;
                pattern[1] = 0;
                pattern[2] = 0;
                break;
            case "dragonfly":
                pattern[0] = 11;
                pattern[1] = 11;
                pattern[2] = 11;
                break;
            // Dog: pattern_0 and pattern_3 are each chosen half the time. The duplicate 0 does not
            // raise its chance.
            case "dog":
                pattern[0] = 0;
                pattern[1] = 0;
                pattern[2] = 3;
                break;
            case "bird":
                pattern[0] = 12;
                pattern[1] = 12;
                pattern[2] = 12;
                break;
            case "goblin":
                pattern[0] = 0;
                pattern[1] = 1;
                pattern[2] = 0;
                break;
            case "goblin_stone":
                pattern[0] = 30;
                pattern[1] = 30;
                pattern[2] = 30;
                break;
            case "orc":
                pattern[0] = 0;
                pattern[1] = 0;
                pattern[2] = 0;
                break;
            case "spider":
                pattern[0] = 22;
                pattern[1] = 22;
                pattern[2] = 22;
                break;
            case "lizard_sword":
                pattern[0] = 0;
                pattern[1] = 0;
                pattern[2] = 0;
                break;
            case "lizard_spear":
                pattern[0] = 0;
                pattern[1] = 2;
                pattern[2] = 0;
                break;
            case "plant":
                pattern[0] = 21;
                pattern[1] = 21;
                pattern[2] = 21;
                break;
            case "snake":
                pattern[0] = 1;
                pattern[1] = 0;
                pattern[2] = 0;
                break;
            case "undine":
                pattern[0] = 30;
                pattern[1] = 30;
                pattern[2] = 30;
                break;
            // Flyingbow: pattern_30 and pattern_31 are each chosen half the time.
            case "flyingbow":
                pattern[0] = 30;
                pattern[1] = 31;
                pattern[2] = 31;
                break;
            case "greenman":
                pattern[0] = 2;
                pattern[1] = 0;
                pattern[2] = 2;
                break;
            case "slime":
                pattern[0] = 0;
                pattern[1] = 2;
                pattern[2] = 0;
                break;
            case "sword":
                pattern[0] = 0;
                pattern[1] = 1;
                pattern[2] = 2;
                break;
            case "hawk":
                pattern[0] = 12;
                pattern[1] = 12;
                pattern[2] = 12;
                break;
            case "wolf":
                pattern[0] = 3;
                pattern[1] = 0;
                pattern[2] = 3;
                break;
            case "bee":
                pattern[0] = 0;
                pattern[1] = 1;
                pattern[2] = 3;
                break;
            case "beegroup":
                pattern[0] = 10;
                pattern[1] = 10;
                pattern[2] = 10;
                break;
            case "crow":
                pattern[0] = 12;
                pattern[1] = 12;
                pattern[2] = 12;
                break;
            case "worrior_axe":
                pattern[0] = 0;
                pattern[1] = 2;
                pattern[2] = 3;
                break;
            case "worrior_archer":
                pattern[0] = 31;
                pattern[1] = 31;
                pattern[2] = 31;
                break;
            case "worrior_shield":
                pattern[0] = 4;
                pattern[1] = 4;
                pattern[2] = 4;
                break;
            case "wizard":
                pattern[0] = 31;
                pattern[1] = 31;
                pattern[2] = 31;
                break;
            case "monkey_side":
                pattern[0] = 2;
                pattern[1] = 0;
                pattern[2] = 3;
                break;
            case "monkey_magic":
                pattern[0] = 31;
                pattern[1] = 31;
                pattern[2] = 31;
                break;
            case "mimic":
                pattern[0] = 0;
                pattern[1] = 0;
                pattern[2] = 0;
                break;
        }
    }
    /// <summary>
    /// Base walking speed. hit and miss also use it as the knockback speed and negate it. Names not
    /// listed keep the current MoveSpeed.
    /// </summary>
    void monster_speed()
    {
        switch (transform.name)
        {
            case "rat":
                MoveSpeed = 1.2f;
                break;
            case "corn":
                MoveSpeed = 0f;
                break;
            case "rabbit":
                MoveSpeed = 1.3f;
                break;
            case "dragonfly":
                MoveSpeed = 1.1f;
                break;
            case "dog":
                MoveSpeed = 1.4f;
                break;
            case "bird":
                MoveSpeed = 1.2f;
                break;
            case "goblin":
                MoveSpeed = 1.5f;
                break;
            case "goblin_stone":
                MoveSpeed = 1.3f;
                break;
            case "orc":
                MoveSpeed = 1.5f;
                break;
            case "spider":
                MoveSpeed = 0f;
                break;
            case "lizard_sword":
                MoveSpeed = 1.2f;
                break;
            case "lizard_spear":
                MoveSpeed = 1.7f;
                break;
            case "snake":
                MoveSpeed = 1.3f;
                break;
            case "undine":
                MoveSpeed = 1.5f;
                break;
            case "flyingbow":
                MoveSpeed = 1.3f;
                break;
            case "greenman":
                MoveSpeed = 1.5f;
                break;
            case "slime":
                MoveSpeed = 1f;
                break;
            case "sword":
                MoveSpeed = 1.5f;
                break;
            case "hawk":
                MoveSpeed = 1.5f;
                break;
            case "wolf":
                MoveSpeed = 1.5f;
                break;
            case "bee":
                MoveSpeed = 1.5f;
                break;
            case "beegroup":
                MoveSpeed = 1.5f;
                break;
            case "crow":
                MoveSpeed = 1.5f;
                break;
            case "worrior_axe":
                MoveSpeed = 1.8f;
                break;
            case "worrior_archer":
                MoveSpeed = 1.5f;
                break;
            case "worrior_shield":
                MoveSpeed = 1.5f;
                break;
            case "wizard":
                MoveSpeed = 1.5f;
                break;
            case "monkey_side":
                MoveSpeed = 1.6f;
                break;
            case "monkey_magic":
                MoveSpeed = 1.5f;
                break;
            case "mimic":
                MoveSpeed = 1.3f;
                break;
        }
    }
    /// <summary>
    /// Chase speed, loaded by ad() and by several patterns. pattern_11 and pattern_12 triple it for
    /// dives and pattern_31 raises it by half to retreat. For example, the bird's 1.8 becomes a 5.4
    /// dive, split across both axes.
    /// </summary>
    void monster_ad_speed()
    {
        switch (transform.name)
        {
            case "rat":
                MoveSpeed = 2;
                break;
            case "corn":
                MoveSpeed = 0f;
                break;
            case "rabbit":
                MoveSpeed = 2.2f;
                break;
            case "dragonfly":
                MoveSpeed = 1.5f;
                break;
            case "dog":
                MoveSpeed = 1.9f;
                break;
            case "bird":
                MoveSpeed = 1.8f;
                break;
            case "goblin":
                MoveSpeed = 2.1f;
                break;
            case "goblin_stone":
                MoveSpeed = 1.6f;
                break;
            case "orc":
                MoveSpeed = 2f;
                break;
            case "spider":
                MoveSpeed = 2f;
                break;
            case "lizard_sword":
                MoveSpeed = 1.6f;
                break;
            case "lizard_spear":
                MoveSpeed = 2.5f;
                break;
            case "snake":
                MoveSpeed = 1.7f;
                break;
            case "undine":
                MoveSpeed = 2f;
                break;
            case "flyingbow":
                MoveSpeed = 1.6f;
                break;
            case "greenman":
                MoveSpeed = 2f;
                break;
            case "slime":
                MoveSpeed = 1.3f;
                break;
            case "sword":
                MoveSpeed = 2f;
                break;
            case "hawk":
                MoveSpeed = 2f;
                break;
            case "wolf":
                MoveSpeed = 2f;
                break;
            case "bee":
                MoveSpeed = 2f;
                break;
            case "beegroup":
                MoveSpeed = 2f;
                break;
            case "crow":
                MoveSpeed = 2f;
                break;
            case "worrior_axe":
                MoveSpeed = 2.4f;
                break;
            case "worrior_archer":
                MoveSpeed = 2f;
                break;
            case "worrior_shield":
                MoveSpeed = 2f;
                break;
            case "wizard":
                MoveSpeed = 2f;
                break;
            case "monkey_side":
                MoveSpeed = 2.5f;
                break;
            case "monkey_magic":
                MoveSpeed = 2f;
                break;
            case "mimic":
                MoveSpeed = 2.5f;
                break;
        }
    }
    /// <summary>
    /// Draws a number from 0 to 40 until it equals one of the three entries, so each distinct value
    /// is equally likely (Random.Range with int bounds excludes the maximum). With two distinct
    /// values this takes about 20 draws on average. The draw is then turned into the name pattern_N
    /// and started by string, so hit and miss can later stop it through pattern_name.
    /// </summary>
    void pattern_select()
    {
        patternbool = false;
        while (!patternbool)
        {
            pattern_ran = UnityEngine.Random.Range(0, 41);
            for (int j = 0; j < 3; j++)
            {
                if (pattern_ran == pattern[j])
                {
                    patternbool = true;
                    break;
                }
            }
        }
        pattern_name = "pattern_" + string.Format("{0}", pattern_ran);
        StartCoroutine(pattern_name);
    }

    /// <summary>
    /// Used by lizard_sword in place of its third attack. It guards for 2-5 whole seconds. It then
    /// stops any pending guard_hit_end, so that coroutine's delayed MoveSpeed = 0 cannot cancel the
    /// chase speed ad() is about to load.
    /// </summary>
    public IEnumerator monster_guard()
    {
        Enemy_state = "guard";
        skeletonAnimation.AnimationState.SetAnimation(0, "guard", true);
        int guard_time = UnityEngine.Random.Range(2, 6);
        yield return YieldInstructionCache.WaitForSeconds(guard_time);

        Enemy_state = "idle";
        StopCoroutine("guard_hit_end");
        ad();
    }

    /// <summary>
    /// Chooses the melee animation, whose events then drive the lunge and end the attack.
    /// Random.Range(1, 3) gives attack_1 or attack_2, and Random.Range(1, 4) gives one of three.
    /// Types not listed play a single attack animation. Resetting attack_turm to 0.8 first means
    /// every melee attack rests that long.
    /// </summary>
    void short_attack_select()
    {
        attack_turm = 0.8f;
        if (obname == "goblin" || obname == "greenman" || obname == "slime" || obname == "sword" || obname == "wolf" || obname == "lizard_spear" || obname == "monkey_side" || obname == "mimic")
        {
            int ran = UnityEngine.Random.Range(1, 3);
            string atknum = "attack_" + string.Format("{0}", ran);
            skeletonAnimation.AnimationState.SetAnimation(0, atknum, false);
        }
        else if (obname == "orc")
        {
            int ran = UnityEngine.Random.Range(1, 4);
            string atknum = "attack_" + string.Format("{0}", ran);
            skeletonAnimation.AnimationState.SetAnimation(0, atknum, false);
        }
        else if (obname == "worrior_axe")
        {
            int ran = UnityEngine.Random.Range(1, 4);
            // A charge armed by pattern_3 always opens with attack_1. The random number is only
            // used when no charge is armed.
            if (raid_bool)
            {
                skeletonAnimation.AnimationState.SetAnimation(0, "attack_1", false);
            }
            else
            {
                string atknum = "attack_" + string.Format("{0}", ran);
                skeletonAnimation.AnimationState.SetAnimation(0, atknum, false);
            }
        }
        else if (obname == "lizard_sword")
        {
            int ran = UnityEngine.Random.Range(1, 4);
            // One roll in three becomes a guard instead of an attack.
            if (ran == 3)
            {
                StartCoroutine("monster_guard");
            }
            else
            {
                string atknum = "attack_" + string.Format("{0}", ran);
                skeletonAnimation.AnimationState.SetAnimation(0, atknum, false);
            }
        }
        else
        {
            skeletonAnimation.AnimationState.SetAnimation(0, "attack", false);
        }
    }

    /// <summary>
    /// Fires a ranged attack in place. flyingbow first turns its body toward Dorothy, and wizard
    /// picks one of two attacks. Zeroing MoveSpeed keeps the body still while the shot event spawns
    /// the projectile.
    /// </summary>
    void long_attack_select()
    {
        if (name == "flyingbow")
        {
            bow_ang();
        }
        if (name == "wizard")
        {
            int ran = UnityEngine.Random.Range(1, 3);
            string atknum = "attack_" + string.Format("{0}", ran);
            skeletonAnimation.AnimationState.SetAnimation(0, atknum, false);
        }
        else
        {
            skeletonAnimation.AnimationState.SetAnimation(0, "attack", false);
        }

        Enemy_state = "attack";

        MoveSpeed = 0;
    }

    /// <summary>
    /// Computes the angle from this enemy to a point 0.5 above Dorothy's origin. Adding 180 when
    /// Dorothy is to the left maps the angle onto the body's leftward axis. For a target 3 left and
    /// 3 up, atan2 gives 135 degrees, stored as 315, which turns that axis up and to the left.
    /// pattern_31 clears this rotation before its next decision.
    /// </summary>
    void bow_ang()
    {
        float x = this._Dorothy.transform.localPosition.x - this.transform.localPosition.x;
        float y = _Dorothy.transform.localPosition.y + 0.5f - this.transform.localPosition.y;

        double angle = RadianToDegree(Math.Atan2(y, x));

        if (this._Dorothy.transform.localPosition.x < this.transform.localPosition.x)
        {
            this.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, (float)angle + 180));
        }
        else
        {
            this.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, (float)angle));
        }
    }

    /// <summary>
    /// Refreshes the target point, 0.5 above Dorothy's origin. While Dorothy rides a moving block,
    /// her local position is relative to the block, so the parent's local position is added. If
    /// that flag is set but there is no parent, the previous target is kept.
    /// </summary>
    void dorothy_trans()
    {
        if (_Dorothy.GetComponent<PlayerController>().moving_block_bool)
        {
            if (_Dorothy.transform.parent != null)
            {
                dorothy_x = _Dorothy.transform.localPosition.x + _Dorothy.transform.parent.localPosition.x;
                dorothy_y = _Dorothy.transform.localPosition.y + 0.5f + _Dorothy.transform.parent.localPosition.y;
            }
        }
        else
        {
            dorothy_x = _Dorothy.transform.localPosition.x;
            dorothy_y = _Dorothy.transform.localPosition.y + 0.5f;
        }
    }

    /// <summary>
    /// Basic melee chase. Each frame it faces and walks toward Dorothy. Within attack_start_dis on
    /// x and 1 unit on y, it stops and attacks, ending the coroutine so the attack animation's
    /// events take over. When Dorothy is out of vertical reach but almost straight above or below
    /// (within 0.1 on x), it switches to search and paces until the heights are within 1 again.
    /// </summary>
    public IEnumerator pattern_0()
    {
        skeletonAnimation.AnimationState.SetAnimation(0, "walk", true);
        Enemy_state = "chase";
        while (true)
        {
            dorothy_trans();
            if (Enemy_state == "chase")
            {
                if (dorothy_x > this.transform.localPosition.x)
                {
                    HorizontalMotion = 1;
                }
                else
                {
                    HorizontalMotion = -1;
                }
                // HorizontalMotion 1 gives a negative x scale, the right-facing side.
                this.transform.localScale = new Vector3(-HorizontalMotion * scale, scale, 1);
                if (Mathf.Abs(dorothy_x - this.transform.localPosition.x) < attack_start_dis)
                {
                    if (Mathf.Abs(dorothy_y - this.transform.localPosition.y) < 1)
                    {
                        if (Enemy_state != "hit")
                        {
                            Enemy_state = "attack";
                            MoveSpeed = 0;
                            short_attack_select();
                            break;
                        }
                    }
                    else if (Mathf.Abs(dorothy_x - this.transform.localPosition.x) < 0.1f)
                    {
                        Enemy_state = "search";
                        search_time = 0;
                    }
                }
            }
            else if (Enemy_state == "search")
            {
                // Pacing: search_time 1 turns right, 151 turns left and 301 turns right again, so
                // each leg lasts 150 frames.
                search_time += 1;
                if (search_time % 300 == 1)
                {
                    HorizontalMotion = 1;
                }
                else if (search_time % 300 == 151)
                {
                    HorizontalMotion = -1;
                }
                this.transform.localScale = new Vector3(-HorizontalMotion * scale, scale, 1);
                if (Mathf.Abs(dorothy_y - this.transform.localPosition.y) < 1)
                {
                    Enemy_state = "chase";
                }
            }
            else if (Enemy_state == "hit")
            {
                // Leaves on hit. Nothing in this coroutine schedules the next pattern.
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Approach, then retreat. It chases like pattern_0 until Dorothy is within 2 units on x and 1
    /// on y. It then turns and runs the other way at 1.2 times its speed for 80-139 frames, calling
    /// ad() on the last one. A hit during the retreat ends it without calling ad().
    /// </summary>
    public IEnumerator pattern_1()
    {
        skeletonAnimation.AnimationState.SetAnimation(0, "walk", true);
        Enemy_state = "chase";
        while (true)
        {
            dorothy_trans();
            if (Enemy_state == "chase")
            {
                if (dorothy_x > this.transform.localPosition.x)
                {
                    HorizontalMotion = 1;
                }
                else
                {
                    HorizontalMotion = -1;
                }
                this.transform.localScale = new Vector3(-HorizontalMotion * scale, scale, 1);
                if (Mathf.Abs(dorothy_x - this.transform.localPosition.x) < 2)
                {
                    if (Mathf.Abs(dorothy_y - this.transform.localPosition.y) < 1)
                    {
                        if (Enemy_state != "hit")
                        {
                            Enemy_state = "run_away";
                            break;
                        }
                    }
                    else if (Mathf.Abs(dorothy_x - this.transform.localPosition.x) < 0.1f)
                    {
                        Enemy_state = "search";
                        search_time = 0;
                    }
                }
            }
            else if (Enemy_state == "search")
            {
                search_time += 1;
                if (search_time % 300 == 1)
                {
                    HorizontalMotion = 1;
                }
                else if (search_time % 300 == 151)
                {
                    HorizontalMotion = -1;
                }
                this.transform.localScale = new Vector3(-HorizontalMotion * scale, scale, 1);
                if (Mathf.Abs(dorothy_y - this.transform.localPosition.y) < 1)
                {
                    Enemy_state = "chase";
                }
            }
            else if (Enemy_state == "hit")
            {
                break;
            }
            else if (Enemy_state == "run_away")
            {
                break;
            }
            yield return null;
        }
        if (Enemy_state == "run_away")
        {
            HorizontalMotion *= -1;
            this.transform.localScale = new Vector3(-HorizontalMotion * scale, scale, 1);
            int run_away_time = UnityEngine.Random.Range(80, 140);
            // Raises whatever speed is current. Entered through ad(), that is the chase speed, so
            // a goblin's 2.1 becomes 2.52.
            MoveSpeed *= 1.2f;
            for (int j = 0; j < run_away_time; j++)
            {
                if (Enemy_state == "hit")
                {
                    break;
                }
                // ad() runs before the last yield, so the next pattern is already running when
                // this coroutine takes its final frame and exits without touching motion.
                if (j == run_away_time - 1)
                {
                    this.ad();
                }
                yield return null;
            }
        }
    }

    /// <summary>
    /// Melee chase that works like pattern_0, except for a flag that makes the enemy attack twice
    /// in a row. Entering from pattern_select sets double_attack_bool to true, and event_end then
    /// restarts pattern_2. That second entry sets it to false, so the following event_end goes to
    /// attack_tum.
    /// </summary>
    public IEnumerator pattern_2()
    {
        skeletonAnimation.AnimationState.SetAnimation(0, "walk", true);
        Enemy_state = "chase";
        if (double_attack_bool)
        {
            double_attack_bool = false;
        }
        else
        {
            double_attack_bool = true;
        }
        while (true)
        {
            dorothy_trans();
            if (Enemy_state == "chase")
            {
                if (dorothy_x > this.transform.localPosition.x)
                {
                    HorizontalMotion = 1;
                }
                else
                {
                    HorizontalMotion = -1;
                }
                this.transform.localScale = new Vector3(-HorizontalMotion * scale, scale, 1);
                if (Mathf.Abs(dorothy_x - this.transform.localPosition.x) < attack_start_dis)
                {
                    if (Mathf.Abs(dorothy_y - this.transform.localPosition.y) < 1)
                    {
                        if (Enemy_state != "hit")
                        {
                            Enemy_state = "attack";
                            MoveSpeed = 0;
                            short_attack_select();
                            break;
                        }
                    }
                    else if (Mathf.Abs(dorothy_x - this.transform.localPosition.x) < 0.1f)
                    {
                        Enemy_state = "search";
                        search_time = 0;
                    }
                }
            }
            else if (Enemy_state == "search")
            {
                search_time += 1;
                if (search_time % 300 == 1)
                {
                    HorizontalMotion = 1;
                }
                else if (search_time % 300 == 151)
                {
                    HorizontalMotion = -1;
                }
                this.transform.localScale = new Vector3(-HorizontalMotion * scale, scale, 1);
                if (Mathf.Abs(dorothy_y - this.transform.localPosition.y) < 1)
                {
                    Enemy_state = "chase";
                }
            }
            else if (Enemy_state == "hit")
            {
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Long-reach charge. It stands still facing Dorothy until she is within twice attack_start_dis
    /// on x and 1 unit on y. It then arms raid_bool and attacks, so the first move-start event
    /// lunges at double speed to cover the extra distance. There is no search state: it waits in
    /// place for as long as needed.
    /// </summary>
    public IEnumerator pattern_3()
    {
        skeletonAnimation.AnimationState.SetAnimation(0, "idle", true);
        MoveSpeed = 0;
        while (true)
        {
            dorothy_trans();
            if (dorothy_x > this.transform.localPosition.x)
            {
                HorizontalMotion = 1;
            }
            else
            {
                HorizontalMotion = -1;
            }
            this.transform.localScale = new Vector3(-HorizontalMotion * scale, scale, 1);
            if (Mathf.Abs(dorothy_x - this.transform.localPosition.x) < attack_start_dis * 2)
            {
                if (Mathf.Abs(dorothy_y - this.transform.localPosition.y) < 1)
                {
                    if (Enemy_state != "hit")
                    {
                        raid_bool = true;
                        Enemy_state = "attack";
                        MoveSpeed = 0;
                        short_attack_select();
                        break;
                    }
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Guarded approach. In reach, a coin flip either holds guard_ing for 3.0-5.9 seconds
    /// (Random.Range(30, 60) tenths) and then walks on at chase speed, or attacks. The coin is
    /// flipped again on each pass, so after a hold it may guard again at once. Search here returns
    /// to guard rather than chase.
    /// </summary>
    public IEnumerator pattern_4()
    {
        skeletonAnimation.AnimationState.SetAnimation(0, "walk", true);
        Enemy_state = "guard";
        while (true)
        {
            dorothy_trans();
            if (Enemy_state == "guard")
            {
                if (dorothy_x > this.transform.localPosition.x)
                {
                    HorizontalMotion = 1;
                }
                else
                {
                    HorizontalMotion = -1;
                }
                this.transform.localScale = new Vector3(-HorizontalMotion * scale, scale, 1);
                if (Mathf.Abs(dorothy_x - this.transform.localPosition.x) < attack_start_dis)
                {
                    if (Mathf.Abs(dorothy_y - this.transform.localPosition.y) < 1)
                    {
                        int ran = UnityEngine.Random.Range(0, 2);
                        if (ran == 0)
                        {
                            skeletonAnimation.AnimationState.SetAnimation(0, "guard_ing", true);
                            MoveSpeed = 0;
                            float guard_time_ran = UnityEngine.Random.Range(30, 60) * 0.1f;
                            yield return YieldInstructionCache.WaitForSeconds(guard_time_ran);
                            monster_ad_speed();
                            skeletonAnimation.AnimationState.SetAnimation(0, "walk", true);

                        }
                        else if (Enemy_state != "hit")
                        {
                            Enemy_state = "attack";
                            MoveSpeed = 0;
                            short_attack_select();
                            break;
                        }
                    }
                    else if (Mathf.Abs(dorothy_x - this.transform.localPosition.x) < 0.1f)
                    {
                        Enemy_state = "search";
                        search_time = 0;
                    }
                }
            }
            else if (Enemy_state == "search")
            {
                search_time += 1;
                if (search_time % 300 == 1)
                {
                    HorizontalMotion = 1;
                }
                else if (search_time % 300 == 151)
                {
                    HorizontalMotion = -1;
                }
                this.transform.localScale = new Vector3(-HorizontalMotion * scale, scale, 1);
                if (Mathf.Abs(dorothy_y - this.transform.localPosition.y) < 1)
                {
                    Enemy_state = "guard";
                }
            }
            else if (Enemy_state == "hit")
            {
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Homing flight that never ends by itself. Every frame it splits the chase speed over both
    /// axes by the L1 norm, so |vx| + |vy| equals the speed. For example, 3 units away on x and 1
    /// on y at speed 2 gives unitx 0.75 and unity 0.25, so 1.5 horizontally and 0.5 vertically. It
    /// aims a further 0.5 above the target point.
    /// </summary>
    public IEnumerator pattern_10()
    {
        skeletonAnimation.AnimationState.SetAnimation(0, "walk", true);
        while (true)
        {
            dorothy_trans();
            if (dorothy_x > this.transform.localPosition.x)
            {
                HorizontalMotion = 1;
            }
            else
            {
                HorizontalMotion = -1;
            }
            this.transform.localScale = new Vector3(-HorizontalMotion * scale, scale, 1);
            disx = dorothy_x - this.transform.localPosition.x;
            disy = (dorothy_y + 0.5f) - this.transform.localPosition.y;
            unitx = Math.Abs(disx) / (Math.Abs(disx) + Math.Abs(disy));
            unity = disy / (Math.Abs(disx) + Math.Abs(disy));

            // MoveSpeed_y is computed first because both components must use the unscaled speed.
            // After the yield, monster_ad_speed restores that speed for the next split.
            MoveSpeed_y = MoveSpeed * unity;
            MoveSpeed *= unitx;

            yield return null;

            // Close to Dorothy on x, it waits 1.5 s while keeping its last velocity, so it drifts
            // past before homing again.
            if (Math.Abs(dorothy_x - transform.localPosition.x) < 0.3f)
            {
                yield return YieldInstructionCache.WaitForSeconds(1.5f);
            };

            // In the hit state MoveSpeed is left as hit() set it.
            if (Enemy_state != "hit")
            {
                monster_ad_speed();
            }
        }
    }

    /// <summary>
    /// Pause and dash. It hovers still for 1 s, then dashes at three times the chase speed along
    /// the L1-split line to where the target point was at that moment. The target is not refreshed
    /// during the dash. The dash ends once the enemy comes within 0.5 of that fixed point on both
    /// axes, then ad() is called.
    /// </summary>
    public IEnumerator pattern_11()
    {
        skeletonAnimation.AnimationState.SetAnimation(0, "walk", true);

        MoveSpeed_y = 0;
        MoveSpeed = 0;
        yield return YieldInstructionCache.WaitForSeconds(1f);

        monster_ad_speed();
        MoveSpeed *= 3f;

        dorothy_trans();
        if (dorothy_x > this.transform.localPosition.x)
        {
            HorizontalMotion = 1;
        }
        else
        {
            HorizontalMotion = -1;
        }
        this.transform.localScale = new Vector3(-HorizontalMotion * scale, scale, 1);
        disx = dorothy_x - this.transform.localPosition.x;
        disy = dorothy_y - this.transform.localPosition.y;
        unitx = Math.Abs(disx) / (Math.Abs(disx) + Math.Abs(disy));
        unity = disy / (Math.Abs(disx) + Math.Abs(disy));

        MoveSpeed_y = MoveSpeed * unity;
        MoveSpeed *= unitx;

        while (true)
        {
            if (Math.Abs(dorothy_x - transform.localPosition.x) < 0.5f)
            {
                if (Math.Abs(dorothy_y - transform.localPosition.y) < 0.5f)
                {
                    // The 0.5 s wait keeps the dash velocity, carrying the enemy past the point
                    // before ad() picks again.
                    yield return YieldInstructionCache.WaitForSeconds(0.5f);
                    break;
                }
            }
            yield return null;
        }

        ad();
    }

    /// <summary>
    /// Swoop from a set height. If it is below fly_y, it first climbs at 1.5 times the current
    /// speed while moving away from Dorothy. It then hovers for 1.5 s and dives at three times the
    /// chase speed toward the target point taken at the start of the dive. When the remaining
    /// vertical gap drops under 0.1, the vertical speed is reversed while the horizontal speed
    /// carries on; once back at fly_y it calls ad().
    /// </summary>
    public IEnumerator pattern_12()
    {
        skeletonAnimation.AnimationState.SetAnimation(0, "walk", true);

        dorothy_trans();
        if (transform.localPosition.y < fly_y)
        {
            MoveSpeed_y = MoveSpeed * 1.5f;
            if (dorothy_x > this.transform.localPosition.x)
            {
                HorizontalMotion = -1;
            }
            else
            {
                HorizontalMotion = 1;
            }
            this.transform.localScale = new Vector3(-HorizontalMotion * scale, scale, 1);

            while (true)
            {
                if (transform.localPosition.y > fly_y)
                {
                    break;
                }
                yield return null;
            }
        }


        MoveSpeed_y = 0;
        MoveSpeed = 0;
        // Both speeds are zero for the hover before the dive.
        yield return YieldInstructionCache.WaitForSeconds(1.5f);

        monster_ad_speed();
        MoveSpeed *= 3f;
        dorothy_trans();

        if (dorothy_x > this.transform.localPosition.x)
        {
            HorizontalMotion = 1;
        }
        else
        {
            HorizontalMotion = -1;
        }
        this.transform.localScale = new Vector3(-HorizontalMotion * scale, scale, 1);
        disx = dorothy_x - this.transform.localPosition.x;
        disy = dorothy_y - this.transform.localPosition.y;
        unitx = Math.Abs(disx) / (Math.Abs(disx) + Math.Abs(disy));
        unity = disy / (Math.Abs(disx) + Math.Abs(disy));

        MoveSpeed_y = MoveSpeed * unity;
        MoveSpeed *= unitx;

        while (true)
        {
            // Multiplying by the sign of disy lets one test serve both dive directions. Diving
            // down, disy is negative, so the product equals y minus dorothy_y and shrinks as the
            // enemy sinks.
            if ((dorothy_y - transform.localPosition.y) * Math.Sign(disy) < 0.1f)
            {
                MoveSpeed_y *= -1f;
                break;
            }
            yield return null;
        }

        while(true)
        {
            if(transform.localPosition.y >= fly_y)
            {
                break;
            }
            yield return null;
        }

        ad();

    }

    /// <summary>
    /// Fixed shooter. After 2 s it plays its attack once. The corn_attack event fires the shot, and
    /// event_end runs attack_tum, which comes back through ad() to wait again.
    /// </summary>
    public IEnumerator pattern_20()
    {
        yield return YieldInstructionCache.WaitForSeconds(2f);
        skeletonAnimation.AnimationState.SetAnimation(0, "attack", false);
    }

    /// <summary>
    /// Stationary melee: it keeps facing Dorothy and attacks once she is within attack_start_dis on
    /// x and 1 unit on y. HorizontalMotion is stored opposite to Dorothy's side and the scale uses
    /// +HorizontalMotion, so the facing matches the other patterns. Any nonzero MoveSpeed would
    /// carry it away from her.
    /// </summary>
    public IEnumerator pattern_21()
    {
        skeletonAnimation.AnimationState.SetAnimation(0, "idle", true);
        while (true)
        {
            dorothy_trans();
            if (dorothy_x > this.transform.localPosition.x)
            {
                HorizontalMotion = -1;
            }
            else
            {
                HorizontalMotion = 1;
            }
            this.transform.localScale = new Vector3(HorizontalMotion * scale, scale, 1);
            if (Mathf.Abs(dorothy_x - this.transform.localPosition.x) < attack_start_dis)
            {
                if (Mathf.Abs(dorothy_y - this.transform.localPosition.y) < 1)
                {
                    if (Enemy_state != "hit")
                    {
                        Enemy_state = "attack";
                        skeletonAnimation.AnimationState.SetAnimation(0, "attack", false);
                        break;
                    }
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Drop attack. Gravity starts at 20 and grows by 2 each frame until the target point is above
    /// the enemy, then it is switched off. WalkMotion rewrites the velocity every physics step, so
    /// the fall speed comes from the gravity added within each step, which the growing scale
    /// raises. It ends without calling ad().
    /// </summary>
    public IEnumerator pattern_22()
    {
        Enemybody.gravityScale = 20;
        while (true)
        {
            dorothy_trans();
            if (dorothy_y > this.transform.localPosition.y)
            {
                Enemybody.gravityScale = 0;
                break;
            }
            Enemybody.gravityScale += 2;
            yield return null;
        }
    }

    /// <summary>
    /// Ranged attacker with a distance band. Farther than 8 units on x, it walks in at chase speed
    /// until within 6, then picks again through ad(). Otherwise it shoots at once. The gap between
    /// 8 and 6 means the next pick finds it inside shooting range unless Dorothy has moved away.
    /// </summary>
    public IEnumerator pattern_30()
    {
        dorothy_trans();
        if (dorothy_x > this.transform.localPosition.x)
        {
            HorizontalMotion = -1;
        }
        else
        {
            HorizontalMotion = 1;
        }
        this.transform.localScale = new Vector3(HorizontalMotion * scale, scale, 1);
        if (Math.Abs(dorothy_x - this.transform.localPosition.x) > 8)
        {
            monster_ad_speed();
            skeletonAnimation.AnimationState.SetAnimation(0, "walk", true);
            if (dorothy_x > this.transform.localPosition.x)
            {
                HorizontalMotion = 1;
            }
            else
            {
                HorizontalMotion = -1;
            }
            // While walking in, facing follows the usual -HorizontalMotion rule, with
            // HorizontalMotion pointing toward Dorothy.
            this.transform.localScale = new Vector3(-HorizontalMotion * scale, scale, 1);
            while (true)
            {
                dorothy_trans();
                if (Math.Abs(dorothy_x - this.transform.localPosition.x) < 6)
                {
                    MoveSpeed = 0;
                    ad();
                    break;
                }
                yield return null;
            }
        }
        else
        {
            long_attack_select();
        }
    }

    /// <summary>
    /// Like pattern_30, but with a close zone. Between 4 and 8 units it shoots. Under 4, a coin
    /// flip either shoots or backs off for 40-79 frames at 1.5 times chase speed, then calls ad().
    /// Clearing flyingbow's aim rotation first keeps it upright while walking or fleeing.
    /// </summary>
    public IEnumerator pattern_31()
    {
        dorothy_trans();
        if (name == "flyingbow")
        {
            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        if (dorothy_x > this.transform.localPosition.x)
        {
            HorizontalMotion = -1;
        }
        else
        {
            HorizontalMotion = 1;
        }
        this.transform.localScale = new Vector3(HorizontalMotion * scale, scale, 1);
        if (Math.Abs(dorothy_x - this.transform.localPosition.x) > 8)
        {
            monster_ad_speed();
            skeletonAnimation.AnimationState.SetAnimation(0, "walk", true);
            if (dorothy_x > this.transform.localPosition.x)
            {
                HorizontalMotion = 1;
            }
            else
            {
                HorizontalMotion = -1;
            }
            this.transform.localScale = new Vector3(-HorizontalMotion * scale, scale, 1);
            while (true)
            {
                dorothy_trans();
                if (Math.Abs(dorothy_x - this.transform.localPosition.x) < 6)
                {
                    MoveSpeed = 0;
                    ad();
                    break;
                }
                yield return null;
            }
        }
        else if (Math.Abs(dorothy_x - this.transform.localPosition.x) > 4)
        {
            long_attack_select();
        }
        else
        {
            int runaway = UnityEngine.Random.Range(0, 2);
            if (runaway == 0)
            {
                long_attack_select();
            }
            else
            {
                monster_ad_speed();
                MoveSpeed *= 1.5f;
                int runaway_rannum = UnityEngine.Random.Range(40, 80);
                skeletonAnimation.AnimationState.SetAnimation(0, "walk", true);

                // HorizontalMotion is set away from Dorothy on every frame, so the retreat follows
                // her side as she moves.
                for (int i = 0; i < runaway_rannum; i++)
                {
                    dorothy_trans();
                    if (dorothy_x < this.transform.localPosition.x)
                    {
                        HorizontalMotion = 1;
                    }
                    else
                    {
                        HorizontalMotion = -1;
                    }
                    this.transform.localScale = new Vector3(-HorizontalMotion * scale, scale, 1);
                    yield return null;
                }
                ad();
            }
        }
    }

    /// <summary>
    /// x and y velocity are replaced on each step. Knockback, lunges, dives and retreats are all
    /// just values in the three motion fields.
    /// </summary>
    void WalkMotion()
    {
        Enemybody.velocity = new Vector2(HorizontalMotion * MoveSpeed, MoveSpeed_y);
    }

    /// <summary>
    /// Reaction to being struck while guarding. It plays a clip and pushes along the reverse of the
    /// current heading at 1.5 for 0.15 s, about 0.225 units, before guard_hit_end zeroes the speed.
    /// The state is left unchanged, so the guard continues.
    /// </summary>
    public void guard_hit()
    {
        audio_s.clip = _audio[4];
        sound_play();
        Direction();
        MoveSpeed = -1.5f;
        if (obname == "worrior_shield")
        {
            this.skeletonAnimation.AnimationState.SetAnimation(0, "guard", false);
        }
        StartCoroutine("guard_hit_end");
    }

    /// <summary>
    /// Each guard_hit starts its own copy. If two overlap, the first to finish zeroes the speed.
    /// </summary>
    public IEnumerator guard_hit_end()
    {
        yield return YieldInstructionCache.WaitForSeconds(0.15f);
        MoveSpeed = 0;
    }

    /// <summary>
    /// Called when the enemy is struck. HP is not changed here, only compared. At 0 or below the
    /// enemy dies. Otherwise a hit spark is taken from the first ten children of its pool and sized
    /// like the death effect. Every type except orc then flinches: the base speed is negated while
    /// HorizontalMotion points at Dorothy, so a rat (1.2) with Dorothy to its right is pushed left
    /// at 1.2. Orcs carry on with their current action.
    /// </summary>
    public void hit()
    {
        StopCoroutine("moveran");
        if (HP <= 0)
        {
            die();
        }
        else
        {
            for (int i = 0; i < 10; i++)
            {
                if (!_effect_manager.GetChild(2).GetChild(i).gameObject.activeSelf)
                {
                    // Pools are searched in child order and the first inactive object is used.
                    // When all are active, no spark is shown.
                    _effect_manager.GetChild(2).GetChild(i).localPosition = this.transform.localPosition;
                    _effect_manager.GetChild(2).GetChild(i).gameObject.GetComponent<effect_end>()._size = die_effect_size;
                    _effect_manager.GetChild(2).GetChild(i).gameObject.SetActive(true);
                    break;
                }
            }
            if (this.name != "orc")
            {
                skeletonAnimation.AnimationState.SetAnimation(0, "hurt", false);
                monster_speed();
                Enemy_state = "hit";
                Direction();
                HorizontalMotion = direction;
                MoveSpeed = MoveSpeed * -1;
                MoveSpeed_y = 0;

                // Stops the rest timer and the running pattern by name, so neither can reset
                // motion or call ad() during the knockback.
                StopCoroutine("attack_tum");
                StopCoroutine(pattern_name);
            }
        }
    }

    /// <summary>
    /// Spawns a death effect from the first seven children of its pool, rolls the drops, pays out
    /// soul as pooled orbs and updates quests. It then deactivates the object, which runs OnDisable
    /// and resets it for reuse.
    /// </summary>
    void die()
    {
        for (int i = 0; i < 7; i++)
        {
            if (!_effect_manager.GetChild(0).GetChild(i).gameObject.activeSelf)
            {
                _effect_manager.GetChild(0).GetChild(i).localPosition = this.transform.localPosition;
                _effect_manager.GetChild(0).GetChild(i).gameObject.GetComponent<effect_end>()._size = die_effect_size;
                _effect_manager.GetChild(0).GetChild(i).gameObject.SetActive(true);
                break;
            }
        }

        // Both rolls are per mille against the values from item_pro. They are independent, so one
        // death can drop both a reinforce stone and a revival pickup.
        int ran = UnityEngine.Random.Range(0, 1000);
        if (ran < reinforce_pro)
        {
            reinforce_stone_drop();
        }


        ran = UnityEngine.Random.Range(0, 1000);
        if (ran < revival_pro)
        {
            for (int i = 0; i < 3; i++)
            {
                // Revival pickup from a pool of three. It is skipped when all three are active.
                if (!_effect_manager.GetChild(3).GetChild(1).GetChild(i).gameObject.activeSelf)
                {
                    _effect_manager.GetChild(3).GetChild(1).GetChild(i).localPosition =this.transform.localPosition;
                    _effect_manager.GetChild(3).GetChild(1).GetChild(i).gameObject.SetActive(true);
                    break;
                }
            }
        }
        // Type drop: at stage 3 a table-0 enemy succeeds on a roll under 5, which is 2.5 percent.
        // A success gives the accessory only while its slot in myAccessory_int is still -1;
        // otherwise it gives a reinforce stone.
        switch (item_num)
        {
            case 0:
                ran = UnityEngine.Random.Range(0, 200);
                if (GlobalMember.Global.stage_num + 2 > ran)
                {
                    if (GlobalMember.Global.myAccessory_int[8] == -1)
                    {
                        item_drop(2, 8);
                    }
                    else
                    {
                        reinforce_stone_drop();
                    }
                }
                break;
            case 1:
                ran = UnityEngine.Random.Range(0, 200);
                if (GlobalMember.Global.stage_num + 2 > ran)
                {
                    if (GlobalMember.Global.myAccessory_int[6] == -1)
                    {
                        item_drop(2, 6);
                    }
                    else
                    {
                        reinforce_stone_drop();
                    }
                }
                break;
            case 2:
                ran = UnityEngine.Random.Range(0, 200);
                // The table-2 drop adds 10 instead of 2: at stage 3 that is 13 in 200, or 6.5
                // percent.
                if (GlobalMember.Global.stage_num + 10 > ran)
                {
                    if (GlobalMember.Global.myAccessory_int[4] == -1)
                    {

                        item_drop(2, 4);
                    }
                    else
                    {
                        reinforce_stone_drop();
                    }

                }
                break;
        }
        // If any of the three accessory slots holds 9, soul gains 10 percent plus 2 percent per
        // step of myAccessory_int[9], truncated to an int. For example, soul 49 with a value of 5
        // gives 49 + 9.8 = 58.8, which becomes 58.
        int nSoul = soul;
        if (GlobalMember.Global.myEquip.Accessory_0 == 9 || GlobalMember.Global.myEquip.Accessory_1 == 9 || GlobalMember.Global.myEquip.Accessory_2 == 9)
        {
            nSoul = (int)(nSoul + nSoul * (0.1f + GlobalMember.Global.myAccessory_int[9] * 0.02f));
        }
        // Splits the soul greedily into orbs worth 125, 25, 5 and 1, each kind taken from the
        // first 20 children of its own pool. For example, 58 becomes two 25s, one 5 and three 1s.
        // The remainder is reduced by the full count whether or not every orb found a free slot.
        int split = nSoul / 125;
        int split_num = split;
        for (int i = 0; i < 20; i++)
        {
            if (split_num == 0)
            {
                break;
            }
            if (!_effect_manager.GetChild(1).GetChild(3).GetChild(i).gameObject.activeSelf)
            {
                _effect_manager.GetChild(1).GetChild(3).GetChild(i).localPosition = this.transform.localPosition;
                _effect_manager.GetChild(1).GetChild(3).GetChild(i).gameObject.SetActive(true);
                split_num--;
            }
        }
        nSoul -= split * 125;


        split = nSoul / 25;
        split_num = split;
        for (int i = 0; i < 20; i++)
        {
            if (split_num == 0)
            {
                break;
            }
            if (!_effect_manager.GetChild(1).GetChild(2).GetChild(i).gameObject.activeSelf)
            {
                _effect_manager.GetChild(1).GetChild(2).GetChild(i).localPosition = this.transform.localPosition;
                _effect_manager.GetChild(1).GetChild(2).GetChild(i).gameObject.SetActive(true);
                split_num--;
            }
        }
        nSoul -= split * 25;

        split = nSoul / 5;
        split_num = split;
        for (int i = 0; i < 20; i++)
        {
            if (split_num == 0)
            {
                break;
            }
            if (!_effect_manager.GetChild(1).GetChild(1).GetChild(i).gameObject.activeSelf)
            {
                _effect_manager.GetChild(1).GetChild(1).GetChild(i).localPosition = this.transform.localPosition;
                _effect_manager.GetChild(1).GetChild(1).GetChild(i).gameObject.SetActive(true);
                split_num--;
            }
        }
        nSoul -= split * 5;

        split = nSoul;
        split_num = split;
        for (int i = 0; i < 20; i++)
        {
            if (split_num == 0)
            {
                break;
            }
            if (!_effect_manager.GetChild(1).GetChild(0).GetChild(i).gameObject.activeSelf)
            {
                _effect_manager.GetChild(1).GetChild(0).GetChild(i).localPosition = this.transform.localPosition;
                _effect_manager.GetChild(1).GetChild(0).GetChild(i).gameObject.SetActive(true);
                split_num--;
            }
        }
        quest_count();

        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Places an item pickup from a pool of three and tells its item_get which item it carries. If
    /// all three are active, the drop does not appear. The parameter item_num hides the field of
    /// the same name inside this method.
    /// </summary>
    void item_drop(int item_kind, int item_num)
    {
        for (int i = 0; i < 3; i++)
        {
            if (!_effect_manager.GetChild(3).GetChild(2).GetChild(i).gameObject.activeSelf)
            {
                _effect_manager.GetChild(3).GetChild(2).GetChild(i).localPosition = this.transform.localPosition;
                _effect_manager.GetChild(3).GetChild(2).GetChild(i).gameObject.GetComponent<item_get>().item_kind = item_kind;
                _effect_manager.GetChild(3).GetChild(2).GetChild(i).gameObject.GetComponent<item_get>().item_num = item_num;
                _effect_manager.GetChild(3).GetChild(2).GetChild(i).gameObject.SetActive(true);
                break;
            }
        }
    }
    /// <summary>
    /// Reinforce stone pickup from a pool of five. It is skipped when all five are active.
    /// </summary>
    void reinforce_stone_drop()
    {
        for (int i = 0; i < 5; i++)
        {
            if (!_effect_manager.GetChild(3).GetChild(0).GetChild(i).gameObject.activeSelf)
            {
                _effect_manager.GetChild(3).GetChild(0).GetChild(i).localPosition = this.transform.localPosition;
                _effect_manager.GetChild(3).GetChild(0).GetChild(i).gameObject.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Counts kills for sub-quests. Each listed name belongs to one quest-line index (0-3) and one
    /// step of that line, and it counts only while that line's state is 1 and its current step
    /// matches. When the count equals that step's Quest_num, the state becomes 2. Every counted
    /// kill also refreshes the quest display and saves. Names with empty cases, and names not
    /// listed, count for nothing.
    /// </summary>
    void quest_count()
    {
        switch (this.name)
        {
            case "rat":
                if (GlobalMember.Global.dorothyData.sub_q_state[1] == 1 && GlobalMember.Global.dorothyData.sub_q_num[1] == 0)
                {
                    GlobalMember.Global.dorothyData.sub_q_ing[1] += 1;
                    // The test is exact equality, so the state changes on the kill that reaches
                    // the target. Later kills stop counting because the state is no longer 1.
                    if (GlobalMember.Global.dorothyData.sub_q_ing[1] == GlobalMember.Global.Quest_Dustin[GlobalMember.Global.dorothyData.sub_q_num[1]].Quest_num)
                    {
                        GlobalMember.Global.dorothyData.sub_q_state[1] = 2;
                    }
                    _quest.GetComponent<quest_manager>().Quest_init();
                    _GM.GetComponent<GM>().SaveData();
                }
                break;

            case "corn":
                if (GlobalMember.Global.dorothyData.sub_q_state[0] == 1 && GlobalMember.Global.dorothyData.sub_q_num[0] == 0)
                {
                    GlobalMember.Global.dorothyData.sub_q_ing[0] += 1;
                    if (GlobalMember.Global.dorothyData.sub_q_ing[0] == GlobalMember.Global.Quest_Salem[GlobalMember.Global.dorothyData.sub_q_num[0]].Quest_num)
                    {
                        GlobalMember.Global.dorothyData.sub_q_state[0] = 2;
                    }
                    _quest.GetComponent<quest_manager>().Quest_init();
                    _GM.GetComponent<GM>().SaveData();
                }
                break;

            // Rabbit counts for the same line and step as rat, so both types add to one counter.
            case "rabbit":
                if (GlobalMember.Global.dorothyData.sub_q_state[1] == 1 && GlobalMember.Global.dorothyData.sub_q_num[1] == 0)
                {
                    GlobalMember.Global.dorothyData.sub_q_ing[1] += 1;
                    if (GlobalMember.Global.dorothyData.sub_q_ing[1] == GlobalMember.Global.Quest_Dustin[GlobalMember.Global.dorothyData.sub_q_num[1]].Quest_num)
                    {
                        GlobalMember.Global.dorothyData.sub_q_state[1] = 2;
                    }
                    _quest.GetComponent<quest_manager>().Quest_init();
                    _GM.GetComponent<GM>().SaveData();
                }
                break;

            case "dog":
                if (GlobalMember.Global.dorothyData.sub_q_state[1] == 1 && GlobalMember.Global.dorothyData.sub_q_num[1] == 1)
                {
                    GlobalMember.Global.dorothyData.sub_q_ing[1] += 1;
                    if (GlobalMember.Global.dorothyData.sub_q_ing[1] == GlobalMember.Global.Quest_Dustin[GlobalMember.Global.dorothyData.sub_q_num[1]].Quest_num)
                    {
                        GlobalMember.Global.dorothyData.sub_q_state[1] = 2;
                    }
                    _quest.GetComponent<quest_manager>().Quest_init();
                    _GM.GetComponent<GM>().SaveData();
                }
                break;

            case "goblin":
                if (GlobalMember.Global.dorothyData.sub_q_state[0] == 1 && GlobalMember.Global.dorothyData.sub_q_num[0] == 1)
                {
                    GlobalMember.Global.dorothyData.sub_q_ing[0] += 1;
                    if (GlobalMember.Global.dorothyData.sub_q_ing[0] == GlobalMember.Global.Quest_Salem[GlobalMember.Global.dorothyData.sub_q_num[0]].Quest_num)
                    {
                        GlobalMember.Global.dorothyData.sub_q_state[0] = 2;
                    }
                    _quest.GetComponent<quest_manager>().Quest_init();
                    _GM.GetComponent<GM>().SaveData();
                }
                break;

            case "goblin_stone":
                if (GlobalMember.Global.dorothyData.sub_q_state[0] == 1 && GlobalMember.Global.dorothyData.sub_q_num[0] == 1)
                {
                    GlobalMember.Global.dorothyData.sub_q_ing[0] += 1;
                    if (GlobalMember.Global.dorothyData.sub_q_ing[0] == GlobalMember.Global.Quest_Salem[GlobalMember.Global.dorothyData.sub_q_num[0]].Quest_num)
                    {
                        GlobalMember.Global.dorothyData.sub_q_state[0] = 2;
                    }
                    _quest.GetComponent<quest_manager>().Quest_init();
                    _GM.GetComponent<GM>().SaveData();
                }
                break;

            case "orc":
                if (GlobalMember.Global.dorothyData.sub_q_state[0] == 1 && GlobalMember.Global.dorothyData.sub_q_num[0] == 2)
                {
                    GlobalMember.Global.dorothyData.sub_q_ing[0] += 1;
                    if (GlobalMember.Global.dorothyData.sub_q_ing[0] == GlobalMember.Global.Quest_Salem[GlobalMember.Global.dorothyData.sub_q_num[0]].Quest_num)
                    {
                        GlobalMember.Global.dorothyData.sub_q_state[0] = 2;
                    }
                    _quest.GetComponent<quest_manager>().Quest_init();
                    _GM.GetComponent<GM>().SaveData();
                }
                break;

            case "spider":
                if (GlobalMember.Global.dorothyData.sub_q_state[1] == 1 && GlobalMember.Global.dorothyData.sub_q_num[1] == 2)
                {
                    GlobalMember.Global.dorothyData.sub_q_ing[1] += 1;
                    if (GlobalMember.Global.dorothyData.sub_q_ing[1] == GlobalMember.Global.Quest_Dustin[GlobalMember.Global.dorothyData.sub_q_num[1]].Quest_num)
                    {
                        GlobalMember.Global.dorothyData.sub_q_state[1] = 2;
                    }
                    _quest.GetComponent<quest_manager>().Quest_init();
                    _GM.GetComponent<GM>().SaveData();
                }
                break;

            case "snake":
                if (GlobalMember.Global.dorothyData.sub_q_state[1] == 1 && GlobalMember.Global.dorothyData.sub_q_num[1] == 3)
                {
                    GlobalMember.Global.dorothyData.sub_q_ing[1] += 1;
                    if (GlobalMember.Global.dorothyData.sub_q_ing[1] == GlobalMember.Global.Quest_Dustin[GlobalMember.Global.dorothyData.sub_q_num[1]].Quest_num)
                    {
                        GlobalMember.Global.dorothyData.sub_q_state[1] = 2;
                    }
                    _quest.GetComponent<quest_manager>().Quest_init();
                    _GM.GetComponent<GM>().SaveData();
                }
                break;

            case "undine":
                if (GlobalMember.Global.dorothyData.sub_q_state[0] == 1 && GlobalMember.Global.dorothyData.sub_q_num[0] == 3)
                {
                    GlobalMember.Global.dorothyData.sub_q_ing[0] += 1;
                    if (GlobalMember.Global.dorothyData.sub_q_ing[0] == GlobalMember.Global.Quest_Salem[GlobalMember.Global.dorothyData.sub_q_num[0]].Quest_num)
                    {
                        GlobalMember.Global.dorothyData.sub_q_state[0] = 2;
                    }
                    _quest.GetComponent<quest_manager>().Quest_init();
                    _GM.GetComponent<GM>().SaveData();
                }
                break;

            case "slime":
                if (GlobalMember.Global.dorothyData.sub_q_state[2] == 1 && GlobalMember.Global.dorothyData.sub_q_num[2] == 0)
                {
                    GlobalMember.Global.dorothyData.sub_q_ing[2] += 1;
                    if (GlobalMember.Global.dorothyData.sub_q_ing[2] == GlobalMember.Global.Quest_William[GlobalMember.Global.dorothyData.sub_q_num[2]].Quest_num)
                    {
                        GlobalMember.Global.dorothyData.sub_q_state[2] = 2;
                    }
                    _quest.GetComponent<quest_manager>().Quest_init();
                    _GM.GetComponent<GM>().SaveData();
                }
                break;

            case "sword":
                if (GlobalMember.Global.dorothyData.sub_q_state[3] == 1 && GlobalMember.Global.dorothyData.sub_q_num[3] == 0)
                {
                    GlobalMember.Global.dorothyData.sub_q_ing[3] += 1;
                    if (GlobalMember.Global.dorothyData.sub_q_ing[3] == GlobalMember.Global.Quest_Jade[GlobalMember.Global.dorothyData.sub_q_num[3]].Quest_num)
                    {
                        GlobalMember.Global.dorothyData.sub_q_state[3] = 2;
                    }
                    _quest.GetComponent<quest_manager>().Quest_init();
                    _GM.GetComponent<GM>().SaveData();
                }
                break;

            case "flyingbow":
                if (GlobalMember.Global.dorothyData.sub_q_state[3] == 1 && GlobalMember.Global.dorothyData.sub_q_num[3] == 0)
                {
                    GlobalMember.Global.dorothyData.sub_q_ing[3] += 1;
                    if (GlobalMember.Global.dorothyData.sub_q_ing[3] == GlobalMember.Global.Quest_Jade[GlobalMember.Global.dorothyData.sub_q_num[3]].Quest_num)
                    {
                        GlobalMember.Global.dorothyData.sub_q_state[3] = 2;
                    }
                    _quest.GetComponent<quest_manager>().Quest_init();
                    _GM.GetComponent<GM>().SaveData();
                }
                break;

            case "hawk":

                break;

            case "wolf":

                break;

            case "bee":

                break;

            case "beegroup":

                break;

            case "crow":

                break;

            case "worrior_axe":

                break;

            case "worrior_archer":

                break;

            case "worrior_shield":

                break;

            case "wizard":

                break;

            case "monkey_side":

                break;

            case "monkey_magic":

                break;
        }
    }

    /// <summary>
    /// Same flinch as in hit(), but with the miss animation, no HP check and no spark, and it
    /// applies to orcs too.
    /// </summary>
    public void miss()
    {
        skeletonAnimation.AnimationState.SetAnimation(0, "miss", false);
        monster_speed();
        Enemy_state = "hit";
        Direction();
        HorizontalMotion = direction;
        MoveSpeed = MoveSpeed * -1;
        MoveSpeed_y = 0;

        StopCoroutine("attack_tum");
        StopCoroutine(pattern_name);
    }

    /// <summary>
    /// Plays whatever clip the caller just assigned, and only while the global sound flag is on.
    /// </summary>
    void sound_play()
    {
        if (GlobalMember.Global.soundbool)
        {
            audio_s.Play();
        }
    }

    /// <summary>
    /// Converts radians to degrees for Quaternion.Euler; for example, pi/2 gives 90.
    /// </summary>
    public static double RadianToDegree(double rad)
    {
        return rad * (180.0 / Math.PI);
    }
}
