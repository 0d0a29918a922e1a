/*
 * Breakable treasure chest that takes weapon hits, opens, and spawns its rewards by activating
 * pooled objects in the effect_manager hierarchy. OnTriggerEnter2D counts hits down and picks the
 * "hurt" or "open" animation. The "sound_box_open" animation event then marks the box opened in
 * GlobalMember's save flags, disables its collider and rolls the drops. Each drop reuses the first
 * inactive child of a fixed-size pool and moves it to the box's position, so a pool with no free
 * child spawns nothing for that drop.
 */
using UnityEngine;
using Spine.Unity;

public class Treasure_Box : MonoBehaviour {
    private AudioSource audio_s;
    public SkeletonAnimation skeletonAnimation; //스파인 애니메이션
    public Transform _effect_manager;
    /// <summary>
    /// Shrunk to zero size once the box opens so later weapon swings no longer reach it.
    /// </summary>
    BoxCollider2D col;

    /// <summary>
    /// Reset to 3 in Awake on every load, so damage from an earlier visit is not kept.
    /// </summary>
    int box_hp;     //상자 체력 default - 3
    public int soul;   //드랍하는 영혼의 수 최대9999개 까지 
    public int item_kind;  //드랍하는 아이템 분류--- 무기-0, 옷-1, 악세사리-2
    public int item_num;   //드랍하는 아이템의 번호
    public int reinforce_stone_pro; //강화석 몇 %의 확률로 드랍할것인지
    public int revival_stone_pro;   //부활석 몇 %의 확률로 드랍할것인지
    public int box_num;    //세이브를 위해 필요--각각 박스를 구분(보스방 택 박스 등등)
    private void Awake()
    {
        col= GetComponent<BoxCollider2D>();
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        audio_s = GetComponent<AudioSource>();
        _effect_manager = GameObject.Find("effect_manager").transform;
        box_hp = 3;
        //세이브를 통해 오브젝트 비활성화
        if (!GlobalMember.Global.Treasure_Box_bool[box_num])
        {
            // A false flag at box_num means this box was opened before, so it stays hidden;
            // box_num has to be set before Awake and be a valid index into Treasure_Box_bool.
            this.gameObject.SetActive(false);
        }
    }
    //스파인 이벤트 함수
    void Start()
    {
        skeletonAnimation.state.Event += OnEvent;
    }
    //스파인 이벤트 함수
    private void OnEvent(Spine.TrackEntry trackEntry, Spine.Event e)
    {
        switch (e.Data.name)
        {
            case "hurt_end":
                skeletonAnimation.AnimationState.SetAnimation(0, "idle", false);
                break;
            case "open_end":
                this.gameObject.SetActive(false);
                break;
            case "sound_box_open":
                if (GlobalMember.Global.soundbool)
                {
                    audio_s.Play();
                }
                // Collapsing the collider stops further hits once opening has started, and the
                // flag write keeps the box hidden on later loads.
                col.size = new Vector2(0, 0);
                GlobalMember.Global.Treasure_Box_bool[box_num] = false;
                //상자를 부쉈음으로 드랍 아이템들의 수치를 계산하여 effect_manager에 있는 아이템을 소환

                //강화석 확률 계산
                int chance = Random.Range(0,100);
                // Random.Range on ints returns 0 to 99 here, so a value of 30 succeeds for 30 of
                // the 100 results; 0 never drops and 100 or more always drops.
                if (reinforce_stone_pro > chance)
                { 
                    reinforce_stone_drop();
                }
                
                //부활석 확률 계산
                int chance_rev = Random.Range(0, 100);
                // Revival stones come from child 1 of effect_manager child 3, using the first
                // inactive one of its first three children.
                if (revival_stone_pro > chance_rev)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (!_effect_manager.GetChild(3).GetChild(1).GetChild(i).gameObject.activeSelf)
                        {
                            _effect_manager.GetChild(3).GetChild(1).GetChild(i).localPosition = transform.localPosition;
                            _effect_manager.GetChild(3).GetChild(1).GetChild(i).gameObject.SetActive(true);
                            break;
                        }
                    }
                }

                //상수가 -1일 경우 이미 보유중인 아이템이므로 보유중인게 나온다면 그 드랍아이템만 강화석으로 변경
                //예를 들어 레이피어가 드랍되야될 곳인데 이미 레이피어가 있다면 강화석으로 바꿈
                //아이템을 먹는게 아니라면 강화석은 계속 드랍 - 박스를 열때 한번만 값을 가지고 계산함 
                if(item_num != 0)
                {
                    // The item_num check above means 0 drops no item. Otherwise a -1 entry in the
                    // owned array for item_kind means not owned, and the item drops. An owned item
                    // becomes a reinforce stone instead. An item_kind outside 0 to 2 drops
                    // nothing.
                    switch (item_kind)
                    {
                        case 0:
                            if (GlobalMember.Global.myWeapon_int[item_num] == -1)
                            {
                                item_dorp();
                                
                            }
                            else
                            {
                                reinforce_stone_drop();
                            }
                            break;
                        case 1:
                            if (GlobalMember.Global.myClothes_int[item_num] == -1)
                            {
                                item_dorp();
                            }
                            else
                            {
                                reinforce_stone_drop();
                            }
                            break;
                        case 2:
                            if (GlobalMember.Global.myAccessory_int[item_num] == -1)
                            {
                                item_dorp();
                            }
                            else
                            {
                                reinforce_stone_drop();
                            }
                            break;
                    }
                }
                
                //영혼의 값을 계산하여 해당 오브젝트 돈의 개수만큼 활성화
                int temp = soul;
                int a;
                int b;

                //500
                a = temp / 125;
                // Greedy split of soul into coin groups worth 125, 25, 5 and 1. Example: soul 300
                // gives 2 coins from the 125 group, leaving 50. The 25 group then gives 2, leaving
                // 0, and the last two groups give none.
                b = a;
                // Each group activates at most the inactive ones among its first 20 children, with
                // b counting what is still owed. temp is reduced by a, the number asked for, not
                // by the number actually activated.
                for (int i = 0; i < 20; i++)
                {
                    if (b == 0)
                        break;
                    if (!_effect_manager.GetChild(1).GetChild(3).GetChild(i).gameObject.activeSelf)
                    {
                        _effect_manager.GetChild(1).GetChild(3).GetChild(i).localPosition = transform.localPosition;
                        _effect_manager.GetChild(1).GetChild(3).GetChild(i).gameObject.SetActive(true);
                        b--;
                    }
                }
                temp -= a * 125;

                //100

                a = temp / 25;
                b = a;
                for (int i = 0; i < 20; i++)
                {
                    if (b == 0)
                        break;
                    if (!_effect_manager.GetChild(1).GetChild(2).GetChild(i).gameObject.activeSelf)
                    {
                        _effect_manager.GetChild(1).GetChild(2).GetChild(i).localPosition = transform.localPosition;
                        _effect_manager.GetChild(1).GetChild(2).GetChild(i).gameObject.SetActive(true);
                        b--;
                    }
                }
                temp -= a * 25;

                //20

                a = temp / 5;
                b = a;
                for (int i = 0; i < 20; i++)
                {
                    if (b == 0)
                        break;
                    if (!_effect_manager.GetChild(1).GetChild(1).GetChild(i).gameObject.activeSelf)
                    {
                        _effect_manager.GetChild(1).GetChild(1).GetChild(i).localPosition = transform.localPosition;
                        _effect_manager.GetChild(1).GetChild(1).GetChild(i).gameObject.SetActive(true);
                        b--;
                    }
                }
                temp -= a * 5;

                //1

                a = temp;
                b = a;
                // For a non-negative soul, temp is 0 to 4 by now, so this group only places the
                // final few coins.
                for (int i = 0; i < 20; i++)
                {
                    if (b == 0)
                        break;
                    if (!_effect_manager.GetChild(1).GetChild(0).GetChild(i).gameObject.activeSelf)
                    {
                        _effect_manager.GetChild(1).GetChild(0).GetChild(i).localPosition = transform.localPosition;
                        _effect_manager.GetChild(1).GetChild(0).GetChild(i).gameObject.SetActive(true);
                        b--;
                    }
                }
                break;
        }
    }

    //강화석 드랍 함수
    private void reinforce_stone_drop()
    {
        // Uses the first inactive of the first five children under child 0 of effect_manager child
        // 3. It is called both by the chance roll and for an already owned item, so one opening
        // can place two stones.
        for (int i = 0; i < 5; i++)
        {
            if (!_effect_manager.GetChild(3).GetChild(0).GetChild(i).gameObject.activeSelf)
            {
                _effect_manager.GetChild(3).GetChild(0).GetChild(i).localPosition = transform.localPosition;
                _effect_manager.GetChild(3).GetChild(0).GetChild(i).gameObject.SetActive(true);
                break;
            }
        }
    }

    //아이템 드랍 함수
    private void item_dorp()
    {
        // The item_get fields are written before SetActive(true), so the item already carries its
        // kind and number when it becomes active.
        for (int i = 0; i < 3; i++)
        {
            if (!_effect_manager.GetChild(3).GetChild(2).GetChild(i).gameObject.activeSelf)
            {
                _effect_manager.GetChild(3).GetChild(2).GetChild(i).localPosition = transform.localPosition;
                _effect_manager.GetChild(3).GetChild(2).GetChild(i).gameObject.GetComponent<item_get>().item_kind = item_kind;
                _effect_manager.GetChild(3).GetChild(2).GetChild(i).gameObject.GetComponent<item_get>().item_num = item_num;
                _effect_manager.GetChild(3).GetChild(2).GetChild(i).gameObject.SetActive(true);
                break;
            }
        }
    }

    //한대 맞으면 애니메이션 발동
    //hp가 0일시 상자 깨짐
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Weapon_hitbox")
        {
            // Hit sparks come from the first inactive of ten children under effect_manager child
            // 2, sized to 0.7 before activation.
            for (int i = 0; i < 10; i++)
            {
                if (!_effect_manager.GetChild(2).GetChild(i).gameObject.activeSelf)
                {
                    _effect_manager.GetChild(2).GetChild(i).localPosition = transform.localPosition;
                    _effect_manager.GetChild(2).GetChild(i).gameObject.GetComponent<effect_end>()._size = 0.7f;
                    _effect_manager.GetChild(2).GetChild(i).gameObject.SetActive(true);
                    break;
                }
            }
            // Checked before decrementing, so a box_hp of 3 takes four hits: three play "hurt" (3
            // to 0), and the fourth plays "open".
            if (box_hp == 0)
            {
                skeletonAnimation.AnimationState.SetAnimation(0, "open", false);
            }
            else
            {
                skeletonAnimation.AnimationState.SetAnimation(0, "hurt", false);
                box_hp--;
            }
        }
    }
}
