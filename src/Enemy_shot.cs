/*
 * Drives one pooled enemy projectile whose speed, damage and motion are chosen by the name of its
 * parent transform. Awake fills speed and Damage from that name, and Start subscribes to Spine
 * events. Each OnEnable takes the public x and y as its launch point, samples the player's
 * position and starts one movement coroutine for that pattern. The coroutine steps x and y each
 * unpaused frame until the object is deactivated. When a fireball or firerain deactivates, it
 * writes its position into x and y of an idle sibling-group shot before enabling it, because
 * OnEnable reads those fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Spine;
using Spine.Unity;

public class Enemy_shot : MonoBehaviour
{
    /// <summary>
    /// Overwritten in Awake with the object tagged "Player", so any inspector value is replaced.
    /// </summary>
    public GameObject _Dorothy;
    /// <summary>
    /// Read only by meteo_down, which enables its child 4 when the meteor lands.
    /// </summary>
    public Transform _boss_map_pattern;
    public SkeletonAnimation skeletonAnimation;
    /// <summary>
    /// disx and disy hold the offset from launch point to aim point; unitx and unity hold the
    /// per-frame step that move adds.
    /// </summary>
    float disx, disy, unitx, unity;
    /// <summary>
    /// Current local position of the shot, kept in these fields and copied to the transform each
    /// frame; whoever enables the shot must set them first.
    /// </summary>
    public float x, y;
    /// <summary>
    /// Centre of the range box that move and move_circle use to end the shot.
    /// </summary>
    float startx, starty;
    float dorothy_x, dorothy_y;
    double ang;
    float speed;
    /// <summary>
    /// Per-frame steps for move_circle, move_down and meteo_down.
    /// </summary>
    double dx, dy;
    public int Damage;

    //fog
    bool first_bool;

    //poison_land
    float poisonland_time;

    /// <summary>
    /// Awake runs before the first OnEnable, so speed and Damage are set before any shot aims. In
    /// the tutorial scene only a parent named 0_corn gets values here.
    /// </summary>
    private void Awake()
    {
         _Dorothy = GameObject.FindWithTag("Player");

        if (SceneManager.GetActiveScene().name == "S_tutorial")
        {
            switch (transform.parent.name)
            {
                case "0_corn":
                    speed = 1.0f;
                    Damage = 0;
                    break;
            }
        }

        else
        {
            shot_size_damage();
        }
        // Fetched in Awake because OnEnable, which runs before Start, already calls SetAnimation
        // on it.
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        // Makes the first enable of an animation-only shot deactivate it at once instead of
        // playing it at its default position.
        first_bool = true;
    }

    private void Start()
    {
        // Subscribed once in Start rather than in OnEnable, so reuse from the pool does not add
        // duplicate handlers.
        skeletonAnimation.state.Event += OnEvent;
    }

    #region spine event
    /// <summary>
    /// The "shot_end" event ends the shot; deactivation also runs OnDisable, so a fireball or
    /// firerain chains on from here too.
    /// </summary>
    void OnEvent(TrackEntry trackEntry, Spine.Event e)
    {
        switch (e.Data.name)
        {
            case "shot_end":
                gameObject.SetActive(false);
                break;
        }
    }
    #endregion

    #region shot_size_damage
    /// <summary>
    /// Parent names missing from this table leave speed and Damage unchanged. Entries that set only
    /// Damage belong to patterns whose OnEnable branch never reads speed: either animation-only or
    /// fixed steps.
    /// </summary>
    void shot_size_damage()
    {
        switch (transform.parent.name)
        {
            case "0_corn":
                speed = 1.0f;
                Damage = 15;
                break;
            case "1_stone":
                speed = 1.0f;
                Damage = 29;
                break;
            case "2_bubble":
                speed = 0.7f;
                Damage = 37;
                break;
            case "3_arrow":
                speed = 1.0f;
                Damage = 45;
                break;
            case "0_scarecrow_shot":
                speed = 1f;
                Damage = 30;
                break;
            case "1_ironman_shot":
                speed = 1.2f;
                Damage = 40;
                break;
            case "2_oz1_shot":
                speed = 1.8f;
                Damage = 70;
                break;
            case "3_oz2_shot":
                Damage = 80;
                break;
            case "4_queenbee_shot":
                speed = 1.5f;
                Damage = 100;
                break;
            case "5_crow_windcutter":
                speed = 1.7f;
                Damage = 100;
                break;
            case "6_champion_fire":
                speed = 1.5f;
                Damage = 150;
                break;
            case "7_monkeyking_shot":
                speed = 1.5f;
                Damage = 150;
                break;
            case "8_witch_west_shot":
                speed = 1.6f;
                Damage = 200;
                break;
            case "11_witch_west_powershot":
                Damage = 200;
                break;
            case "12_witch_north_fireball":
                speed = 1.5f;
                Damage = 200;
                break;
            case "13_witch_north_firepillar":
                Damage = 200;
                break;
            case "14_witch_north_firerain":
                speed = 1.6f;
                Damage = 200;
                break;
            case "15_witch_north_firebom":
                Damage = 200;
                break;
            case "16_witch_north_firerain_boom":
                Damage = 200;
                break;
        }
    }
    #endregion
    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so value is 0 or 1 with equal odds.
    /// Either result overrides the 2_bubble table entry: a large slow bubble (0.5, 25, scale 1.5)
    /// or a normal one (0.7, 15, scale 1). It is rerolled on every enable.
    /// </summary>
    void bubble_size()
    {
        int value = Random.Range(0, 2);

        if(value == 0)
        {
            speed = 0.5f;
            Damage = 25;
            this.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
        }
        else
        {
            speed = 0.7f;
            Damage = 15;
            this.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    #region Dorothy_transform
    /// <summary>
    /// Computes the aim point 0.5 above the player. On a moving block the block's localPosition is
    /// added. For example, a player at local (1, 0) on a block at (3, 2) gives (4, 2.5). If that
    /// flag is set but the player has no parent, the previous aim point is kept.
    /// </summary>
    void dorothy_trans()
    {
        if (_Dorothy.GetComponent<PlayerController>().moving_block_bool)
        {
            if(!(_Dorothy.transform.parent ==null))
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
    #endregion

    #region OnEnable
    void OnEnable()
    {
        // Recorded before any movement so the range box stays centred on the launch point.
        startx = x; starty = y;
        transform.localPosition = new Vector3(x, y, -0.1f);

        dorothy_trans();

        // Animation-only patterns play "animation" once, without looping, and do not move through
        // a coroutine.
        if (transform.parent.name == "3_oz2_shot" || transform.parent.name == "9_witch_west_fog" || transform.parent.name == "13_witch_north_firepillar"
            || transform.parent.name == "15_witch_north_firebom" || transform.parent.name == "16_witch_north_firerain_boom")
        {
            skeletonAnimation.AnimationState.SetAnimation(0, "animation", false);
            if (first_bool)
            {
                first_bool = false;
                gameObject.SetActive(false);
            }
            else
            {
                transform.localPosition = new Vector3(x, y, -0.1f);
            }
        }
        else if(transform.parent.name == "10_witch_west_poisonland")
        {
            // Integer Random.Range(30, 50) gives 30 to 49, so the pool lasts 3.0 to 4.9 seconds.
            poisonland_time = Random.Range(30,50) * 0.1f;
            StartCoroutine("poisonland_ing");
        }
        else if (transform.parent.name == "11_witch_west_powershot")
        {
            // The shot's index among its siblings sets its heading in 20-degree steps. For
            // example, child 4 flies at 80 degrees. If it is not among the first 20 children, ang
            // keeps its earlier value.
            for (int i = 0; i < 20; i++)
            {
                if(this.transform == this.transform.parent.GetChild(i))
                {
                    ang = i * 20;
                    break;
                }
            }
            // Step of length 0.1 along ang. At 90 degrees dx is about 0 and dy is 0.1, straight
            // up.
            dy = (float)System.Math.Sin(DegreeToRadian(ang)) * 0.1f;
            dx = (float)System.Math.Cos(DegreeToRadian(ang)) * 0.1f;
            StartCoroutine("move_circle");
        }
        else if (transform.parent.name == "14_witch_north_firerain")
        {
            // Falls 0.1 per frame; move_down has no exit, so shot_hit_floor or another
            // deactivation ends it.
            dy = -0.1f;
            transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 90f));
            StartCoroutine("move_down");
        }
        else if (transform.parent.name == "17_witch_north_meteo")
        {
            // Falls 0.01 per frame until meteo_down sees y reach -0.35.
            dy = -0.01f;
            StartCoroutine("meteo_down");
        }
        else
        {
            if(transform.parent.name == "2_bubble")
            {
                bubble_size();
            }

            disx = dorothy_x - x;
            // The extra 0.5 stacks on the 0.5 from dorothy_trans, so aimed shots target 1.0 above
            // the player's origin.
            disy = dorothy_y + 0.5f - y;

            if (transform.parent.name == "3_arrow" || transform.parent.name == "0_corn"
             || transform.parent.name == "0_scarecrow_shot" || transform.parent.name == "4_queenbee_shot" || transform.parent.name == "7_monkeyking_shot")
            {
                // Atan2 gives the heading in degrees in (-180, 180]; a target straight to the
                // right gives 0 and a rotation of 180.
                ang = RadianToDegree(System.Math.Atan2(disy, disx));
                transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, (float)ang + 180f));
            }

            else if (transform.parent.name == "1_ironman_shot" || transform.parent.name == "6_champion_fire")
            {
                // These two patterns flip about y to face the player instead of tilting toward
                // them.
                if (dorothy_x > transform.localPosition.x)
                {
                    transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
                }
                else
                {
                    transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                }
            }

            // The step is normalised by |disx|+|disy|, so |unitx|+|unity| equals 0.1 times speed.
            // For example, disx 3, disy -1 and speed 1 give unitx 0.075 and unity -0.025. The
            // horizontal-only types keep just unitx, so they travel at 0.075 here.
            if (transform.parent.name == "1_ironman_shot" || transform.parent.name == "6_champion_fire")
            {
                unitx = ((disx) / (System.Math.Abs(disx) + System.Math.Abs(disy))) * 0.1f * speed;
                unity = 0f;
            }
            else
            {
                unitx = ((disx) / (System.Math.Abs(disx) + System.Math.Abs(disy))) * 0.1f * speed;
                unity = ((disy) / (System.Math.Abs(disx) + System.Math.Abs(disy))) * 0.1f * speed;
            }
            StartCoroutine("move");
        }
    }
    #endregion

    /// <summary>
    /// Runs on every deactivation: a hit, leaving range, "shot_end" or a timeout. The fireball
    /// enables the first idle of 3 shots in the grandparent's child 15 at its own position.
    /// Firerain enables one of 6 in child 16, 0.7 lower. x and y are written before SetActive so
    /// the new shot's OnEnable launches from there. If all are active, nothing spawns.
    /// </summary>
    void OnDisable()
    {
        switch (transform.parent.name)
        {
            case "12_witch_north_fireball":
                for(int i=0; i<3; i++)
                {
                    if(!transform.parent.parent.GetChild(15).GetChild(i).gameObject.activeSelf)
                    {
                        transform.parent.parent.GetChild(15).GetChild(i).gameObject.GetComponent<Enemy_shot>().x = transform.localPosition.x;
                        transform.parent.parent.GetChild(15).GetChild(i).gameObject.GetComponent<Enemy_shot>().y = transform.localPosition.y;
                        transform.parent.parent.GetChild(15).GetChild(i).gameObject.SetActive(true);
                        break;
                    }
                }
                break;
            case "14_witch_north_firerain":
                for (int i = 0; i < 6; i++)
                {
                    if (!transform.parent.parent.GetChild(16).GetChild(i).gameObject.activeSelf)
                    {
                        transform.parent.parent.GetChild(16).GetChild(i).gameObject.GetComponent<Enemy_shot>().x = transform.localPosition.x;
                        transform.parent.parent.GetChild(16).GetChild(i).gameObject.GetComponent<Enemy_shot>().y = transform.localPosition.y - 0.7f;
                        transform.parent.parent.GetChild(16).GetChild(i).gameObject.SetActive(true);
                        break;
                    }
                }
                break;
        }
    }

    #region poison_land
    /// <summary>
    /// Deactivating the object stops its coroutines, so the loop body runs once per enable.
    /// </summary>
    public IEnumerator poisonland_ing()
    {
        while (true)
        {
            yield return YieldInstructionCache.WaitForSeconds(poisonland_time);
            this.gameObject.SetActive(false);
        }
    }
    #endregion

    #region degree_radian convert
    public static double DegreeToRadian(double deg) => deg * (System.Math.PI / 180.0);
    public static double RadianToDegree(double rad) => rad * (180 / System.Math.PI);
    #endregion

    #region move
    /// <summary>
    /// While timeScale is 0 it still yields each frame without stepping, so paused shots hold
    /// still. It ends once the shot is more than 10 units horizontally or 7 vertically from its
    /// launch point.
    /// </summary>
    public IEnumerator move()
    {
        while (true)
        {
            if (Time.timeScale == 0) { }

            else
            {
                x += unitx;
                y += unity;
                transform.localPosition = new Vector3(x, y, -0.1f);
                if (x > 10f + startx || x < -10f + startx || y > 7f + starty || y < -7f + starty) { break; }
            }
            yield return null;
        }
        gameObject.SetActive(false);
    }
    public IEnumerator move_circle()
    {
        while (true)
        {
            if (Time.timeScale == 0) { }

            else
            {
                x += (float)dx;
                y += (float)dy;
                transform.localPosition = new Vector3(x, y, -0.1f);
                if (x > 10f + startx || x < -10f + startx || y > 7f + starty || y < -7f + starty) { break; }
            }
            yield return null;
        }
        gameObject.SetActive(false);
    }
    public IEnumerator move_down()
    {
        while (true)
        {
            if (Time.timeScale == 0) { }

            else
            {
                y += (float)dy;
                transform.localPosition = new Vector3(x, y, -0.1f);
            }
            yield return null;
        }
    }
    /// <summary>
    /// After reaching y -0.35 it enables the pattern's child 4 and calls oneshot_death on the
    /// player. It then waits one frame before deactivating. For example, a start at y 2.0 lands
    /// after 235 unpaused frames.
    /// </summary>
    public IEnumerator meteo_down()
    {
        while (true)
        {
            if (Time.timeScale == 0) { }

            else
            {
                y += (float)dy;
                transform.localPosition = new Vector3(x, y, -0.1f);
                if (y <= -0.35f)
                {
                    _boss_map_pattern.GetChild(4).gameObject.SetActive(true);
                    _Dorothy.GetComponent<PlayerController>().oneshot_death();
                    yield return null;
                    gameObject.SetActive(false);                    
                }
            }
            yield return null;            
        }
    }
    #endregion

}
