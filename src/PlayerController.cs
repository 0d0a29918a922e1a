using System.Collections;
using UnityEngine;
using Spine.Unity;
using Spine;

/// <summary>
/// The heroine on the object named "Dorothy": walking, jumping, the attack combo, guard, roll,
/// damage, and the stats that equipment and training feed. Actions end on the Spine event
/// "event_end"; timers run as coroutines started by name.
/// </summary>
public class PlayerController : MonoBehaviour
{
    SkeletonAnimation skeletonAnimation;
    Rigidbody2D rigid;

    // The fills (child 3 of each bar manager) carrying hp_sp.
    public GameObject _hp_bar, _sp_bar;

    // Children named Weapon_hitbox and Guard_hitbox; only their colliders are switched, so the
    // guard's "avoid" coroutine keeps running.
    public GameObject _weapon_hitbox, _guard_hitbox;

    public bool move_bool;
    public int reserve_Hor = 1;
    public float HorizontalMotion;
    public float MoveSpeed;
    public bool JumpActivated;
    public bool floor_bool;
    public bool moving_block_bool;

    public int ATK;
    public int Def;
    public int last_attack;
    // Read only by touch_manager's unused swipe.
    public bool smash_timingbool;
    public int attack_number;

    public bool guard_bool;
    public bool invin_bool;
    public bool poison_bool;
    public int hurt_way;

    public float Hp, MaxHp, Sp, MaxSp;

    float run_speed;
    float atk_speed;
    float scale;
    int jump_num;
    bool jump_attack_bool;

    const float JumpPower = 9f;

    void Awake()
    {
        rigid = GetComponent<Rigidbody2D>();
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        scale = transform.localScale.x;
    }

    void Start()
    {
        skeletonAnimation.state.Event += OnEvent;

        _weapon_hitbox.GetComponent<Collider2D>().enabled = false;
        _guard_hitbox.GetComponent<Collider2D>().enabled = false;

        basis_atk_def_init();
        basis_speed_init();

        // A new run, a retry or a town return places her and refills; a map change carries HP/SP over.
        if (GlobalMember.Global.map_start_bool)
        {
            transform.localPosition = GlobalMember.Global.dorothy_next;
            reserve_Hor = GlobalMember.Global.dorothy_hor;
            GlobalMember.Global.map_start_bool = false;
            hp_sp_init(true);
        }
        else
        {
            Hp = GlobalMember.Global.hp;
            Sp = GlobalMember.Global.sp;
            hp_sp_init(false);
        }
        turn(reserve_Hor);
        skeletonAnimation.AnimationState.SetAnimation(0, "idle", true);
    }

    void OnEvent(TrackEntry trackEntry, Spine.Event e)
    {
        switch (e.Data.name)
        {
            case "event_end":
                switch (PlayerState.Instance.State)
                {
                    case State.attack:
                        attack_end();
                        break;
                    case State.rolling:
                        invin_bool = false;
                        gameObject.layer = 8;
                        idle_back();
                        break;
                    case State.hurt:
                        idle_back();
                        break;
                    case State.jump:
                        _weapon_hitbox.GetComponent<Collider2D>().enabled = false;
                        skeletonAnimation.AnimationState.SetAnimation(0, "jump", false);
                        break;
                    case State.guard:
                        skeletonAnimation.AnimationState.SetAnimation(0, "guard", true);
                        break;
                }
                break;
        }
    }

    void FixedUpdate()
    {
        if (JumpActivated)
        {
            JumpActivated = false;
            jump_start();
        }

        if (PlayerState.Instance.State == State.grab)
        {
            rigid.velocity = Vector2.zero;
        }
        else
        {
            rigid.velocity = new Vector2(HorizontalMotion * MoveSpeed, rigid.velocity.y);
        }

        switch (PlayerState.Instance.State)
        {
            case State.jump:
                // Landed: on the ground again and no longer rising.
                if (floor_bool && rigid.velocity.y <= 0)
                {
                    jump_num = 0;
                    jump_attack_bool = false;
                    _weapon_hitbox.GetComponent<Collider2D>().enabled = false;
                    idle_back();
                }
                // Touch_manager changes HorizontalMotion on a slide without move(); she faces it.
                turn((int)HorizontalMotion);
                sp_recover();
                break;
            case State.Idle:
                turn((int)HorizontalMotion);
                sp_recover();
                break;
            case State.tired:
                turn((int)HorizontalMotion);
                sp_recover();
                if (Sp >= MaxSp)
                {
                    idle_back();
                }
                break;
            case State.guard:
                // The guard faces wherever the joystick last pointed.
                turn(reserve_Hor);
                break;
        }
    }

    #region movement
    public void move()
    {
        switch (PlayerState.Instance.State)
        {
            case State.Idle:
                MoveSpeed = run_speed;
                turn((int)HorizontalMotion);
                skeletonAnimation.AnimationState.SetAnimation(0, "walk", true);
                break;
            case State.jump:
                MoveSpeed = run_speed;
                turn((int)HorizontalMotion);
                break;
            case State.tired:
                MoveSpeed = run_speed * 0.5f;
                turn((int)HorizontalMotion);
                break;
        }
    }

    public void stop()
    {
        HorizontalMotion = 0;
        MoveSpeed = 0;
        if (PlayerState.Instance.State == State.Idle)
        {
            skeletonAnimation.AnimationState.SetAnimation(0, "idle", true);
        }
    }

    void jump_start()
    {
        if ((PlayerState.Instance.State == State.Idle || PlayerState.Instance.State == State.jump) && jump_num < 2)
        {
            jump_num++;
            sp_use(2f);
            PlayerState.Instance.State = State.jump;
            floor_bool = false;
            rigid.velocity = new Vector2(rigid.velocity.x, JumpPower);
            skeletonAnimation.AnimationState.SetAnimation(0, "jump", false);
        }
    }

    //점프대
    public void jumping()
    {
        if (PlayerState.Instance.State == State.die)
        {
            return;
        }
        action_cancel();
        PlayerState.Instance.State = State.jump;
        jump_num = 1;
        floor_bool = false;
        rigid.velocity = new Vector2(rigid.velocity.x, JumpPower * 1.6f);
        skeletonAnimation.AnimationState.SetAnimation(0, "jump", false);
    }

    public void rolling()
    {
        PlayerState.Instance.State = State.rolling;
        sp_use(3f);
        invin_bool = true;
        gameObject.layer = 12;
        turn(reserve_Hor);
        HorizontalMotion = reserve_Hor;
        MoveSpeed = run_speed * 1.5f;
        skeletonAnimation.AnimationState.SetAnimation(0, "rolling", false);
    }

    public void moving_block()
    {
        moving_block_bool = true;
    }

    public void moving_block_out()
    {
        moving_block_bool = false;
    }

    void turn(int way)
    {
        if (way == 0)
        {
            return;
        }
        transform.localScale = new Vector3(way * scale, transform.localScale.y, transform.localScale.z);
        PlayerState.Instance.DirectionFacing = way == 1 ? DirectionFacing.Right : DirectionFacing.Left;
    }

    // Back to Idle (or tired when SP ran out), walking on if the joystick is still held.
    void idle_back()
    {
        skeletonAnimation.timeScale = 1;
        if (Sp <= 0)
        {
            PlayerState.Instance.State = State.tired;
            skeletonAnimation.AnimationState.SetAnimation(0, "tired", true);
        }
        else
        {
            PlayerState.Instance.State = State.Idle;
            skeletonAnimation.AnimationState.SetAnimation(0, "idle", true);
        }
        if (move_bool)
        {
            HorizontalMotion = reserve_Hor;
            move();
        }
        else
        {
            HorizontalMotion = 0;
            MoveSpeed = 0;
        }
    }
    #endregion

    #region combat
    /// <summary>
    /// Steps 0-2 are the combo, 3-5 the smash branching off step 0-2.
    /// </summary>
    public void attack(int num)
    {
        StopCoroutine("attack_wait");
        PlayerState.Instance.State = State.attack;
        PlayerState.Instance.Attack_reserve = Attack_reserve.none;
        last_attack = num;
        attack_number = num;
        HorizontalMotion = 0;
        MoveSpeed = 0;
        turn(reserve_Hor);
        sp_use(num < 3 ? 2f : 4f);

        // Switched off and on so a monster already inside is hit again by the new step.
        _weapon_hitbox.GetComponent<Collider2D>().enabled = false;
        _weapon_hitbox.GetComponent<Collider2D>().enabled = true;

        skeletonAnimation.timeScale = atk_speed;
        skeletonAnimation.AnimationState.SetAnimation(0, "attack_" + num, false);
    }

    void attack_end()
    {
        _weapon_hitbox.GetComponent<Collider2D>().enabled = false;
        if (PlayerState.Instance.Attack_reserve == Attack_reserve.attack && last_attack + 1 <= 2)
        {
            attack(last_attack + 1);
        }
        else if (PlayerState.Instance.Attack_reserve == Attack_reserve.smash && last_attack + 3 <= 5)
        {
            attack(last_attack + 3);
        }
        else
        {
            PlayerState.Instance.Attack_reserve = Attack_reserve.wait;
            idle_back();
            StartCoroutine("attack_wait");
        }
    }

    //다음 공격 입력 대기 시간
    public IEnumerator attack_wait()
    {
        yield return YieldInstructionCache.WaitForSeconds(0.5f);
        PlayerState.Instance.Attack_reserve = Attack_reserve.none;
    }

    public void touch_attack(bool attack_bool)
    {
        if (Sp > 1)
        {
            PlayerState.Instance.Attack_reserve = attack_bool ? Attack_reserve.attack : Attack_reserve.smash;
        }
    }

    public void jump_attack()
    {
        if (!jump_attack_bool)
        {
            jump_attack_bool = true;
            attack_number = 0;
            sp_use(2f);
            _weapon_hitbox.GetComponent<Collider2D>().enabled = true;
            skeletonAnimation.AnimationState.SetAnimation(0, "jump_attack", false);
        }
    }

    public void guard()
    {
        PlayerState.Instance.State = State.guard;
        guard_bool = true;
        HorizontalMotion = 0;
        MoveSpeed = 0;
        turn(reserve_Hor);
        _guard_hitbox.GetComponent<Collider2D>().enabled = true;
        skeletonAnimation.AnimationState.SetAnimation(0, "guard", true);
    }

    public void guard_end()
    {
        if (PlayerState.Instance.State == State.guard)
        {
            guard_off();
            idle_back();
        }
    }

    void guard_off()
    {
        guard_bool = false;
        _guard_hitbox.GetComponent<Collider2D>().enabled = false;
    }

    /// <summary>
    /// A blocked hit costs SP and pushes her back along hurt_way; at no SP the guard breaks.
    /// </summary>
    public void guard_hit(float sp)
    {
        sp_use(sp);
        if (Sp <= 0)
        {
            guard_end();
            return;
        }
        HorizontalMotion = hurt_way;
        MoveSpeed = 1.5f;
        skeletonAnimation.AnimationState.SetAnimation(0, "guard_hit", false);
        StopCoroutine("guard_hit_end");
        StartCoroutine("guard_hit_end");
    }

    public IEnumerator guard_hit_end()
    {
        yield return YieldInstructionCache.WaitForSeconds(0.15f);
        if (PlayerState.Instance.State == State.guard)
        {
            HorizontalMotion = 0;
            MoveSpeed = 0;
        }
    }

    // A heavy blow breaks the guard: SP loss and a knock-back like a hurt, without HP loss.
    public void heavy_guard_hit(int sp)
    {
        sp_use(sp);
        guard_off();
        knock_back(4f);
    }

    //흡혈 (Vampire_teeth)
    public void bloodsucking()
    {
        Hp = Mathf.Min(MaxHp, Hp + 1 + accessory_level(2) * 0.2f);
        bar_trans();
    }
    #endregion

    #region damage
    /// <summary>
    /// Clothes defence is taken off monster damage (at least 1 lands); trap damage lands in full.
    /// </summary>
    public void hurt(int damage, bool trap)
    {
        if (PlayerState.Instance.State == State.die)
        {
            return;
        }
        int dmg = damage;
        if (!trap)
        {
            dmg = Mathf.Max(Mathf.Min(1, damage), damage - Def);
        }
        hp_down(dmg);
        if (PlayerState.Instance.State != State.die)
        {
            knock_back(3f);
            invin_bool = true;
            gameObject.layer = 12;
            StopCoroutine("invin_end");
            StartCoroutine("invin_end");
        }
    }

    void knock_back(float speed)
    {
        action_cancel();
        PlayerState.Instance.State = State.hurt;
        turn(-hurt_way);
        HorizontalMotion = hurt_way;
        MoveSpeed = speed;
        skeletonAnimation.AnimationState.SetAnimation(0, "hurt", false);
    }

    public IEnumerator invin_end()
    {
        yield return YieldInstructionCache.WaitForSeconds(1f);
        invin_bool = false;
        gameObject.layer = 8;
    }

    // Whatever she was doing stops: weapon and guard off, no combo pending.
    void action_cancel()
    {
        StopCoroutine("attack_wait");
        StopCoroutine("grab_end");
        PlayerState.Instance.Attack_reserve = Attack_reserve.none;
        _weapon_hitbox.GetComponent<Collider2D>().enabled = false;
        guard_off();
        skeletonAnimation.timeScale = 1;
    }

    /// <summary>
    /// Held by a grabbing monster at (x, y) for 1.5 s; its other attack boxes can still hit her.
    /// </summary>
    public void grab(float x, float y)
    {
        if (PlayerState.Instance.State == State.die)
        {
            return;
        }
        action_cancel();
        PlayerState.Instance.State = State.grab;
        HorizontalMotion = 0;
        MoveSpeed = 0;
        transform.localPosition = new Vector3(x, y, transform.localPosition.z);
        skeletonAnimation.AnimationState.SetAnimation(0, "hurt", true);
        StartCoroutine("grab_end");
    }

    public IEnumerator grab_end()
    {
        yield return YieldInstructionCache.WaitForSeconds(1.5f);
        if (PlayerState.Instance.State == State.grab)
        {
            idle_back();
        }
    }

    public void poison()
    {
        poison_bool = true;
        StartCoroutine("poison_ing");
    }

    //독 : 0.5초마다 1씩 10번
    public IEnumerator poison_ing()
    {
        for (int i = 0; i < 10; i++)
        {
            yield return YieldInstructionCache.WaitForSeconds(0.5f);
            if (PlayerState.Instance.State == State.die)
            {
                break;
            }
            hp_down(1);
        }
        poison_bool = false;
    }

    // One tick of the poison pool.
    public void poisonland()
    {
        if (PlayerState.Instance.State != State.die)
        {
            hp_down(2);
        }
    }

    public void oneshot_death()
    {
        if (PlayerState.Instance.State != State.die)
        {
            hp_down(Hp);
        }
    }

    void hp_down(float value)
    {
        Hp -= value;
        if (Hp <= 0)
        {
            Hp = 0;
            die();
        }
        bar_trans();
    }

    void die()
    {
        action_cancel();
        PlayerState.Instance.State = State.die;
        HorizontalMotion = 0;
        MoveSpeed = 0;
        skeletonAnimation.AnimationState.SetAnimation(0, "die", false);
        //사망 풍선
        GlobalMember.Global.balloon_num = 4;
    }
    #endregion

    #region stats
    void sp_use(float value)
    {
        Sp = Mathf.Max(0, Sp - value);
        bar_trans();
    }

    // 5 SP a second while idle, jumping or tired.
    void sp_recover()
    {
        if (Sp < MaxSp)
        {
            Sp = Mathf.Min(MaxSp, Sp + 5f * Time.deltaTime);
            bar_trans();
        }
    }

    /// <summary>
    /// The equipped accessory's level, or -1 when no slot holds it.
    /// </summary>
    int accessory_level(int num)
    {
        if (GlobalMember.Global.myEquip.Accessory_0 == num || GlobalMember.Global.myEquip.Accessory_1 == num || GlobalMember.Global.myEquip.Accessory_2 == num)
        {
            return GlobalMember.Global.myAccessory_int[num];
        }
        return -1;
    }

    /// <summary>
    /// ATK = weapon Atk + 2 per weapon level + Str (+5 and 2 per level with Bloodstained_Gauntlets);
    /// Def = clothes Def + 2 per clothes level.
    /// </summary>
    public void basis_atk_def_init()
    {
        int weapon = GlobalMember.Global.myEquip.Weapon;
        int clothes = GlobalMember.Global.myEquip.Clothes;
        ATK = GlobalMember.Global.weapon[weapon].Atk + GlobalMember.Global.myWeapon_int[weapon] * 2 + GlobalMember.Global.dorothyData.Str;
        if (accessory_level(3) >= 0)
        {
            ATK += 5 + accessory_level(3) * 2;
        }
        Def = GlobalMember.Global.clothes[clothes].Def + GlobalMember.Global.myClothes_int[clothes] * 2;
    }

    /// <summary>
    /// Each Dex point adds 0.01 to attack speed and 1% to walking speed; the weapon adds its Speed
    /// and the clothes their Dex.
    /// </summary>
    public void basis_speed_init()
    {
        atk_speed = 1 + GlobalMember.Global.weapon[GlobalMember.Global.myEquip.Weapon].Speed + GlobalMember.Global.dorothyData.Dex * 0.01f;
        run_speed = 4f * (1 + (GlobalMember.Global.dorothyData.Dex + GlobalMember.Global.clothes[GlobalMember.Global.myEquip.Clothes].Dex) * 0.01f);
    }

    public void weaponchange()
    {
        basis_atk_def_init();
        basis_speed_init();
    }

    public void clotheschange()
    {
        basis_atk_def_init();
        basis_speed_init();
    }

    public void accessory_equip(bool full)
    {
        basis_atk_def_init();
        _hp_bar.transform.parent.GetComponent<hp_sp_manager>().trans_bar();
        _sp_bar.transform.parent.GetComponent<hp_sp_manager>().trans_bar();
        hp_sp_init(full);
    }

    /// <summary>
    /// The hp_sp_manager rule, so the bar frame and the values agree: 50 + Health×3, 20 + Stamina;
    /// Orcs_serum +20 HP, Stone_of_vitality +5 SP, Steel_Heart +9 HP +3 SP. full refills.
    /// </summary>
    public void hp_sp_init(bool full)
    {
        MaxHp = 50 + GlobalMember.Global.dorothyData.Health * 3;
        MaxSp = 20 + GlobalMember.Global.dorothyData.Stamina;
        if (accessory_level(4) >= 0)
        {
            MaxHp += 20;
        }
        if (accessory_level(8) >= 0)
        {
            MaxSp += 5;
        }
        if (accessory_level(10) >= 0)
        {
            MaxHp += 9;
            MaxSp += 3;
        }
        _hp_bar.GetComponent<hp_sp>().get_maxhp(MaxHp);
        _sp_bar.GetComponent<hp_sp>().get_maxsp(MaxSp);
        if (full)
        {
            Hp = MaxHp;
            Sp = MaxSp;
        }
        else
        {
            Hp = Mathf.Min(Hp, MaxHp);
            Sp = Mathf.Min(Sp, MaxSp);
        }
        bar_trans();
    }

    // Bars and the values carried to the next map follow Hp and Sp.
    void bar_trans()
    {
        _hp_bar.GetComponent<hp_sp>().hp = Hp;
        _hp_bar.GetComponent<hp_sp>().trans_hp_bar();
        _sp_bar.GetComponent<hp_sp>().sp = Sp;
        _sp_bar.GetComponent<hp_sp>().trans_sp_bar();
        GlobalMember.Global.hp = Hp;
        GlobalMember.Global.sp = Sp;
    }

    // Potion: 30 HP plus 5 per potion level.
    public void potion()
    {
        Hp = Mathf.Min(MaxHp, Hp + 30 + GlobalMember.Global.myItem_int[0] * 5);
        bar_trans();
    }

    public void hp_spring()
    {
        Hp = MaxHp;
        Sp = MaxSp;
        bar_trans();
    }

    public void talk_end()
    {
        move_bool = false;
        stop();
    }
    #endregion
}
