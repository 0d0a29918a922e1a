/*
 * Runs one boss fight on a Spine-animated body, with every boss sharing this class and told apart
 * by its GameObject name. Start loads per-name stats and speed, then either opens a story talk or
 * starts the cinematic and the appear animation. After that, Spine events drive a loop: an end
 * event starts attack_tum, which idles, faces the player and has pattern_select start one pattern
 * coroutine. That pattern's animation events set MoveSpeed, fire pooled shots or play sounds, and
 * finally send another end event. FixedUpdate turns HorizontalMotion, MoveSpeed and MoveSpeed_y
 * into velocity, and hit, called after Hp is lowered, leads to die and its reward drops.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using Spine;

/// <summary>
/// Nearly every switch below keys on the object's name, so an object whose name matches no case
/// keeps its inspector values for MaxHp, ATK and MoveSpeed and never starts a pattern.
/// HorizontalMotion, MoveSpeed, MoveSpeed_y and ATK are shared between the pattern coroutines and
/// the Spine event handler. Whichever of them writes last decides the next physics step and the
/// damage value.
/// </summary>
public class Boss_AI : MonoBehaviour {

	/// <summary>
	/// Public, but Awake overwrites it with the component on this object, so an inspector
	/// assignment does not survive.
	/// </summary>
	public SkeletonAnimation skeletonAnimation;

	/// <summary>
	/// _Dorothy is read for its position and for PlayerController.reserve_Hor. Hp_bar must carry
	/// Boss_hp, and _door must carry boss_room_door. _GM must carry cinematic_manager and GM, and
	/// _talk_balloon must carry talk_balloon. _portal is enabled after the last oz stage when talk
	/// 6 is not due.
	/// </summary>
	public GameObject _Dorothy,Hp_bar,_Waver,_white_spark, _GM,_quest,_talk_balloon,_door,_portal;
	/// <summary>
	/// These transforms are object pools addressed by child index. _boss_shot_manager has one child
	/// per shot type, each holding Enemy_shot slots. _effect_manager child 1 holds soul pickups,
	/// child 2 hit effects and child 3 drops. The first three children of _sound_manager carry
	/// boss_sound. Reordering children in the scene changes which objects these indices reach.
	/// </summary>
	public Transform _boss_shot_manager,_effect_manager,_boss_map_pattern,_sound_manager;

	Spine.TrackEntry trackEntry;

	/// <summary>
	/// Its velocity is overwritten every FixedUpdate by WalkMotion, and oz_up_down changes its
	/// gravityScale.
	/// </summary>
	Rigidbody2D Enemybody;


	/// <summary>
	/// scale is the x scale magnitude read at Start. Facing is written as -HorizontalMotion *
	/// scale, so moving right (+1) gives a negative x scale. attack_dis is the horizontal gap at
	/// which pattern_0 stops walking and attacks. attack_tum_time is the idle pause in attack_tum.
	/// </summary>
	float scale,attack_dis,attack_tum_time;

	//스탯 관련
	int reinforce_stone_max;
	/// <summary>
	/// Two drop slots, read together by index in die and item_dorp. Kind 0, 1 and 2 select the
	/// weapon, clothes or accessory inventory array. item_num indexes that array.
	/// </summary>
	int[] item_kind = new int[2];
	/// <summary>
	/// For each drop slot, the index into the inventory array that item_kind picks; die checks that
	/// entry against -1 to decide between the item and a stone.
	/// </summary>
	int[] item_num = new int[2];
	/// <summary>
	/// Percent chance per slot, compared against Random.Range(0, 100). 100 always drops, and the
	/// default 0 never does.
	/// </summary>
	int[] item_pro = new int[2];


	//스피드 관련
	public float HorizontalMotion;
	/// <summary>
	/// HorizontalMotion is kept at -1, 0 or 1 and multiplied by MoveSpeed in WalkMotion. Setting it
	/// to 0 halts horizontal movement without touching MoveSpeed.
	/// </summary>
	public float Vertical,direction, MoveSpeed;

	//두로시 추적 관련
	float disx, disy, unitx, unity, MoveSpeed_y, dorothy_x, dorothy_y,fly_y;

	//패턴 관련
	bool Ultimate_bool,rage_bool;
	/// <summary>
	/// Built as "attack_" plus a number and used as the Spine animation name, so the skeleton must
	/// contain an animation with that exact name.
	/// </summary>
	private string attack_name;

	//킬러본능 관련
	int lion_U_count;

	//체력
	public int Hp;
	/// <summary>
	/// Set by boss_data in Start; pattern_select compares Hp against fractions of it to unlock
	/// ultimates.
	/// </summary>
	public int MaxHp;
	/// <summary>
	/// Rewritten by almost every pattern and by some Spine events just before an attack plays. At
	/// any moment it holds the damage of the last attack chosen.
	/// </summary>
	public int ATK;
	/// <summary>
	/// Reward total paid out by die in pickups of 125, 25, 5 and 1.
	/// </summary>
	int soul;

	//어펙트 관련
	float effect_size;


	/// <summary>
	/// Runs before Start, so Start can subscribe to skeletonAnimation.state and use the
	/// Rigidbody2D.
	/// </summary>
	private void Awake()
	{
		Enemybody = GetComponent<Rigidbody2D>();

		skeletonAnimation = GetComponent<SkeletonAnimation>();
	}

	// Use this for initialization
	void Start () {

		// Captured before any flip, so it is the unsigned size that all facing code multiplies by
		// HorizontalMotion.
		scale = transform.localScale.x;
		// Every step of the fight after Start is driven from OnEvent through this subscription.
		skeletonAnimation.state.Event += OnEvent;

		rage_bool = false;

		Ultimate_bool = false;

		// Gives the base MoveSpeed; pattern_select calls it again each cycle to undo speed changes
		// from events and patterns.
		speed_select();

		// boss_data sets MaxHp, so it must run before Hp is copied from MaxHp on the next lines.
		boss_data ();


		Hp = MaxHp;
		attack_tum_time = 1;
		// Vertical speed only bigcrow's pattern_8 uses; WalkMotion writes it into velocity every
		// step, so it must start at 0.
		MoveSpeed_y = 0;

		// oz_1 is the first of the chained oz stages. For it, epic_talk_num 6 starts the fight at
		// once, 5 opens the talk, and any other value starts neither. Every other boss starts the
		// cinematic here, and Start does not call appear for them.
		if (transform.name == "oz_1") {
			// Turns to face right, by the -HorizontalMotion * scale rule with HorizontalMotion +1.
			transform.localScale = new Vector3 (-scale, scale, 1.0f);
			// Talk 5 opens first and its end starts the cinematic and appear; on a retry (talk 5
			// seen) they start at once, as text_reader.boss_go does.
			if (GlobalMember.Global.dorothyData.epic_talk_num == 6) {
				_GM.GetComponent<cinematic_manager> ().cinematic_go();
				// The appear animation's appear_end event starts the first attack_tum.
				appear ();
			} else if (GlobalMember.Global.dorothyData.epic_talk_num == 5) {
				GlobalMember.Global.balloon_num = 1;
				// Started by name, so it can also be stopped by name; talk_epic_go waits one frame
				// before opening the balloon.
				StartCoroutine ("talk_epic_go");
			}
		}else{
			_GM.GetComponent<cinematic_manager> ().cinematic_go();
		}

		// Per-boss tweaks that must follow boss_data and speed_select.
		switch (name) {
		case "oz_2":
			// Base damage for oz_2; patterns and long_attack_select overwrite ATK later.
			ATK = 100;
			break;
		case "oz_3":
			ATK = 130;
			break;
		case "bigcrow":
			// Hover height that pattern_8 climbs back to after each dive.
			fly_y = transform.localPosition.y;
			// Slower pause between bigcrow's patterns than the default 1 second.
			attack_tum_time = 1.5f;
			break;
		case "monkeyking_shadow":
			// Darkens the copy spawned by bossmonkey_attack_5_copy.
			skeletonAnimation.skeleton.SetColor (new Color (0.4f, 0.4f, 0.4f));
			break;
		}
	}

	/// <summary>
	/// Called by Spine for each keyed event of the playing animation. Names with no case below do
	/// nothing.
	/// </summary>
	void OnEvent (Spine.TrackEntry trackEntry, Spine.Event e) {

		switch (e.Data.name) {

		//패턴 관련
		case "event_end":

			// Ends a pattern: zeroing HorizontalMotion stops horizontal movement until the next
			// pattern sets a direction.
			HorizontalMotion = 0;
			// Started by name; die's StopAllCoroutines cancels it.
			StartCoroutine("attack_tum");
			break;
		case "appear_end":
			// Plays every later animation 10% faster for the rest of the fight.
			skeletonAnimation.timeScale = 1.1f;
			HorizontalMotion = 0;
			StartCoroutine("attack_tum");
			break;




			
		//이동 프레임 관련
		case "scarecrow_attack_1_move_start":
			// The move_start events set only the speed for that stretch of the animation. The
			// pattern already chose HorizontalMotion, and move_end sets MoveSpeed back to 0.
			MoveSpeed = 6;
			break;
		case "scarecrow_attack_2_move_start":
			MoveSpeed = 4;
			break;
		case "ironman_attack_1_move_start":
			MoveSpeed = 3;
			break;
		case "ironman_attack_2_move_start":
			MoveSpeed = 2;
			break;
		case "ironman_attack_4_move_start":
			MoveSpeed = 7;
			break;


		case "lion_attack_1_move_start":
			MoveSpeed = 3;
			break;
		case "lion_attack_2_move_start":
			MoveSpeed = 10;
			break;
		case "lion_attack_4_move_start":
			MoveSpeed = 15;
			break;
		case "lion_jump_back_move_start":
			MoveSpeed = 4;
			break;
		// pattern_U_lion sets lion_U_count to 4, and each lion_ultimate_end lowers it. attack_4 is
		// replayed until the fourth event brings the count to 0 and attack_4_end plays.
		case "lion_ultimate_end":
			lion_U_count--;
			if (lion_U_count == 0) {
				skeletonAnimation.AnimationState.SetAnimation(0, "attack_4_end", false);
			} else {
				// Random.Range(1, 3) on ints gives 1 or 2, so this yields 2*1-3 = -1 or 2*2-3 = 1:
				// a random left or right charge.
				HorizontalMotion = Random.Range (1, 3) * 2 - 3;
				// Faces the new direction before the charge replays.
				transform.localScale = new Vector3 (-HorizontalMotion * scale, scale, 1.0f);
				skeletonAnimation.AnimationState.SetAnimation(0, "attack_4", false);
			}
			break;


		case "kalidah_attack_1_move_start":
			MoveSpeed = 3;
			break;
		case "kalidah_attack_2_move_start":
			MoveSpeed = 3;
			break;
		case "kalidah_attack_4_move_start":
			MoveSpeed = 10;
			break;
		case "kalidah_jump_back_move_start":
			MoveSpeed = 5;
			break;


		case "oz1_attack_1_move_start":
			MoveSpeed = 5;
			break;
		case "oz3_attack_2_move_start":
			MoveSpeed = 3;
			break;
		case "oz3_jump":
			// Starts the rise, hover and drop of the oz ultimate.
			StartCoroutine ("oz_up_down");
			break;




	
		case "bosswolf_attack_2_move_start":
			MoveSpeed = 15;
			break;
		case "bosswolf_attack_4_move_start":
			// Appears 2.5 units behind the player along reserve_Hor and charges that way. With the
			// player at x 4 and reserve_Hor 1, HorizontalMotion is 1 and the boss lands at x 1.5,
			// y -2. Any reserve_Hor other than 1.0 takes the -1 branch.
			MoveSpeed = 20;
			if (_Dorothy.gameObject.GetComponent<PlayerController> ().reserve_Hor == 1.0f) {
				HorizontalMotion = 1.0f;
			} else {
				HorizontalMotion = -1.0f;
			}
			transform.localScale = new Vector3 (-HorizontalMotion * scale, scale, 1.0f);
			// Sets position directly, so the move skips the Rigidbody2D path.
			transform.localPosition = new Vector3 (_Dorothy.transform.localPosition.x + HorizontalMotion * -2.5f, -2, 0);
			break;
		case "bosswolf_jump_back_move_start":
			MoveSpeed = 5;
			break;
		case "queenbee_attack_1_move_start":
			MoveSpeed = 5;
			break;
		case "queenbee_attack_3_move_start":
			MoveSpeed = 15;
			break;
		case "champion_attack_2_move_start":
			MoveSpeed = 5;
			break;
		case "champion_attack_3_move_start":
			MoveSpeed = 10;
			break;
		case "champion_attack_4_move_start":
			MoveSpeed = 5;
			break;
		case "champion_attack_5_move_start":
			MoveSpeed = 3;
			break;
		case "bossmonkey_attack_1_move_start":
			MoveSpeed = 5;
			break;
		case "bossmonkey_attack_2_move_start":
			MoveSpeed = 5;
			break;
		case "bossmonkey_attack_3_move_start":
			MoveSpeed = 15;
			break;
		case "bossmonkey_attack_5_copy":
			// Places the shadow copy, child 1 of the shared parent, 2 units behind the boss on the
			// side opposite HorizontalMotion. monkeyking's pattern_select only allows its ultimate
			// while this child is inactive.
			transform.parent.GetChild (1).localPosition = new Vector3 (transform.localPosition.x + HorizontalMotion * -2, transform.localPosition.y, 0);
			transform.parent.GetChild (1).gameObject.SetActive (true);
			break;

		
		//발사체 발사 프레임 관련
		case "scarecrow_shot":
			// Shot pool: scans the four slots of child 0 and fills the first inactive one. x and y
			// are set before SetActive, so they are in place when the object becomes active. If
			// all four are active, no shot fires. scarecrow, ironman and oz1 share this same pool.
			for (int i = 0; i < 4; i++) {
				if (!_boss_shot_manager.GetChild (0).GetChild (i).gameObject.activeSelf) {
					_boss_shot_manager.GetChild (0).GetChild (i).gameObject.GetComponent<Enemy_shot> ().x = transform.localPosition.x;
					_boss_shot_manager.GetChild (0).GetChild (i).gameObject.GetComponent<Enemy_shot> ().y = transform.localPosition.y;
					_boss_shot_manager.GetChild (0).GetChild (i).gameObject.SetActive (true);
					break;
				}
			}
			break;
		case "ironman_shot":
			for (int i = 0; i < 4; i++) {
				if (!_boss_shot_manager.GetChild (0).GetChild (i).gameObject.activeSelf) {
					_boss_shot_manager.GetChild (0).GetChild (i).gameObject.GetComponent<Enemy_shot> ().x = transform.localPosition.x;
					// Same pool as scarecrow's shot, one unit lower.
					_boss_shot_manager.GetChild (0).GetChild (i).gameObject.GetComponent<Enemy_shot> ().y = transform.localPosition.y-1;
					_boss_shot_manager.GetChild (0).GetChild (i).gameObject.SetActive (true);
					break;
				}
			}
			break;
		case "oz1_attack_2_shot":
			for (int i = 0; i < 4; i++) {
				if (!_boss_shot_manager.GetChild (0).GetChild (i).gameObject.activeSelf) {
					_boss_shot_manager.GetChild (0).GetChild (i).gameObject.GetComponent<Enemy_shot> ().x = transform.localPosition.x;
					// Same pool again, fired 2.5 units above the boss.
					_boss_shot_manager.GetChild (0).GetChild (i).gameObject.GetComponent<Enemy_shot> ().y = transform.localPosition.y+2.5f;
					_boss_shot_manager.GetChild (0).GetChild (i).gameObject.SetActive (true);
					break;
				}
			}
			break;


		case "oz2_attack_1_shot":
			for (int i = 0; i < 4; i++) {
				if (!_boss_shot_manager.GetChild (1).GetChild (i).gameObject.activeSelf) {
					// Pool 1 spawns at the player's position, not the boss's.
					_boss_shot_manager.GetChild (1).GetChild (i).gameObject.GetComponent<Enemy_shot> ().x = _Dorothy.transform.localPosition.x;
					_boss_shot_manager.GetChild (1).GetChild (i).gameObject.GetComponent<Enemy_shot> ().y = _Dorothy.transform.localPosition.y;
					_boss_shot_manager.GetChild (1).GetChild (i).gameObject.SetActive (true);
					break;
				}
			}
			break;



		case "queenbee_shot":
			for (int i = 0; i < 4; i++) {
				// Pool 4, slightly above the boss.
				if (!_boss_shot_manager.GetChild (4).GetChild (i).gameObject.activeSelf) {
					_boss_shot_manager.GetChild (4).GetChild (i).gameObject.GetComponent<Enemy_shot> ().x = transform.localPosition.x;
					_boss_shot_manager.GetChild (4).GetChild (i).gameObject.GetComponent<Enemy_shot> ().y = transform.localPosition.y+0.7f;
					_boss_shot_manager.GetChild (4).GetChild (i).gameObject.SetActive (true);
					break;
				}
			}
			break;


		case "bigcrow_attack_2_shot":
			for (int i = 0; i < 4; i++) {
				// Pool 5, half a unit above the boss.
				if (!_boss_shot_manager.GetChild (5).GetChild (i).gameObject.activeSelf) {
					_boss_shot_manager.GetChild (5).GetChild (i).gameObject.GetComponent<Enemy_shot> ().x = transform.localPosition.x;
					_boss_shot_manager.GetChild (5).GetChild (i).gameObject.GetComponent<Enemy_shot> ().y = transform.localPosition.y+0.5f;
					_boss_shot_manager.GetChild (5).GetChild (i).gameObject.SetActive (true);
					break;
				}
			}
			break;
		case "bigcrow_attack_3_shot":
			// Aims the wind by the current direction: rot 180 when moving right, 0 when moving
			// left. rot is left as it was when HorizontalMotion is 0.
			if (HorizontalMotion == 1) {
				_boss_map_pattern.GetChild (1).gameObject.GetComponent<crow_wind>().rot = 180;
			}else if(HorizontalMotion == -1){
				_boss_map_pattern.GetChild (1).gameObject.GetComponent<crow_wind>().rot = 0;
			}
			// Turning it off and on again puts the object through disable and enable even when it
			// is already active.
			_boss_map_pattern.GetChild (1).gameObject.SetActive (false);
			_boss_map_pattern.GetChild (1).gameObject.SetActive (true);
			break;


		case "champion_attack_5_shot":
			for (int i = 0; i < 4; i++) {
				if (!_boss_shot_manager.GetChild (6).GetChild (i).gameObject.activeSelf) {
					// Spawns 3.5 units ahead of the boss in its HorizontalMotion direction.
					_boss_shot_manager.GetChild (6).GetChild (i).gameObject.GetComponent<Enemy_shot> ().x = transform.localPosition.x+HorizontalMotion*3.5f;
					_boss_shot_manager.GetChild (6).GetChild (i).gameObject.GetComponent<Enemy_shot> ().y = transform.localPosition.y+1;
					_boss_shot_manager.GetChild (6).GetChild (i).gameObject.SetActive (true);
					break;
				}
			}
			break;

		case "bossmonkey_attack_4_shot":
			for (int i = 0; i < 4; i++) {
				if (!_boss_shot_manager.GetChild (7).GetChild (i).gameObject.activeSelf) {
					// Pool 7, two units ahead and one up.
					_boss_shot_manager.GetChild (7).GetChild (i).gameObject.GetComponent<Enemy_shot> ().x = transform.localPosition.x+HorizontalMotion*2.0f;
					_boss_shot_manager.GetChild (7).GetChild (i).gameObject.GetComponent<Enemy_shot> ().y = transform.localPosition.y+1f;
					_boss_shot_manager.GetChild (7).GetChild (i).gameObject.SetActive (true);
					break;
				}
			}
			break;


		case "witch_west_attack_1_shot":
			// This pool has ten slots, so up to ten shots can be live at once.
			for (int i = 0; i < 10; i++) {
				if (!_boss_shot_manager.GetChild (8).GetChild (i).gameObject.activeSelf) {
					_boss_shot_manager.GetChild (8).GetChild (i).gameObject.GetComponent<Enemy_shot> ().x = transform.localPosition.x+HorizontalMotion*0.8f;
					_boss_shot_manager.GetChild (8).GetChild (i).gameObject.GetComponent<Enemy_shot> ().y = transform.localPosition.y+1;
					_boss_shot_manager.GetChild (8).GetChild (i).gameObject.SetActive (true);
					break;
				}
			}
			break;
		case "witch_west_attack_3_shot":
			for (int i = 0; i < 4; i++) {
				if (!_boss_shot_manager.GetChild (9).GetChild (i).gameObject.activeSelf) {
					// Pool 9 spawns on the player, like oz2's shot.
					_boss_shot_manager.GetChild (9).GetChild (i).gameObject.GetComponent<Enemy_shot> ().x = _Dorothy.transform.localPosition.x;
					_boss_shot_manager.GetChild (9).GetChild (i).gameObject.GetComponent<Enemy_shot> ().y = _Dorothy.transform.localPosition.y;
					_boss_shot_manager.GetChild (9).GetChild (i).gameObject.SetActive (true);
					break;
				}
			}
			break;
		case "witch_west_attack_4_shot":
			for (int i = 0; i < 4; i++) {
				if (!_boss_shot_manager.GetChild (10).GetChild (i).gameObject.activeSelf) {
					// Random.Range(-50, 50) on ints gives -50..49, so x lands 5.0 units left to
					// 4.9 units right of the boss. y is fixed at -2.
					_boss_shot_manager.GetChild (10).GetChild (i).gameObject.GetComponent<Enemy_shot> ().x = transform.localPosition.x+Random.Range(-50,50)*0.1f;
					_boss_shot_manager.GetChild (10).GetChild (i).gameObject.GetComponent<Enemy_shot> ().y = -2;
					_boss_shot_manager.GetChild (10).GetChild (i).gameObject.SetActive (true);
					break;
				}
			}
			break;
		case "witch_west_attack_5_shot":
			// Unlike the other shots, this sets and enables all twenty slots of pool 11 with no
			// active check, so slots still active are moved back to the boss.
			for (int i = 0; i < 20; i++) {
				_boss_shot_manager.GetChild (11).GetChild (i).gameObject.GetComponent<Enemy_shot> ().x = transform.localPosition.x+HorizontalMotion*0.5f;
				_boss_shot_manager.GetChild (11).GetChild (i).gameObject.GetComponent<Enemy_shot> ().y = 0;
				_boss_shot_manager.GetChild (11).GetChild (i).gameObject.SetActive (true);

			}
			break;
		case "witch_west_blink":
			// Blinks to the far side of the player and faces back at them. With the boss at 0 and
			// the player at 3, HorizontalMotion is -1 and the boss lands at x 8 facing left.
			if (_Dorothy.transform.localPosition.x > transform.localPosition.x) {
				HorizontalMotion = -1;
			} else {
				HorizontalMotion = 1;
			}
			transform.localScale = new Vector3 (-HorizontalMotion * scale, scale, 1.0f);
			// y is forced to -2, taken here as the floor height; the same value is used by the
			// other blink and teleport events.
			transform.localPosition = new Vector3 (_Dorothy.transform.localPosition.x + HorizontalMotion * -5, -2, 0);
			break;
		case "witch_north_blink":
			// Same far-side blink as witch_west_blink.
			if (_Dorothy.transform.localPosition.x > transform.localPosition.x) {
				HorizontalMotion = -1;
			} else {
				HorizontalMotion = 1;
			}
			transform.localScale = new Vector3 (-HorizontalMotion * scale, scale, 1.0f);
			transform.localPosition = new Vector3 (_Dorothy.transform.localPosition.x + HorizontalMotion * -5, -2, 0);
			break;
		case "witch_north_blink_attack":
			// Sets the damage of the blink strike itself, then lands 1.5 units behind the player
			// along reserve_Hor.
			ATK = 100;
			if (_Dorothy.gameObject.GetComponent<PlayerController> ().reserve_Hor == 1.0f) {
				HorizontalMotion = 1.0f;
			} else {
				HorizontalMotion = -1.0f;
			}
			transform.localScale = new Vector3 (-HorizontalMotion * scale, scale, 1.0f);
			transform.localPosition = new Vector3 (_Dorothy.transform.localPosition.x + HorizontalMotion * -1.5f, -2, 0);
			break;

		case "witch_north_attack_1_shot":
			// Pool 12 has five slots, also used by witch_north_attack_2_ing.
			for (int i = 0; i < 5; i++) {
				if (!_boss_shot_manager.GetChild (12).GetChild (i).gameObject.activeSelf) {
					_boss_shot_manager.GetChild (12).GetChild (i).gameObject.GetComponent<Enemy_shot> ().x = transform.localPosition.x+HorizontalMotion*0.8f;
					_boss_shot_manager.GetChild (12).GetChild (i).gameObject.GetComponent<Enemy_shot> ().y = transform.localPosition.y+1;
					_boss_shot_manager.GetChild (12).GetChild (i).gameObject.SetActive (true);
					break;
				}
			}
			break;
		case "witch_north_attack_2_shot":
			// Runs over the next 61 frames; StopAllCoroutines in die ends it early.
			StartCoroutine ("witch_north_attack_2_ing");
			break;
		case "witch_north_attack_3_shot":
			for (int i = 0; i < 4; i++) {
				if (!_boss_shot_manager.GetChild (13).GetChild (i).gameObject.activeSelf) {
					_boss_shot_manager.GetChild (13).GetChild (i).gameObject.GetComponent<Enemy_shot> ().x = _Dorothy.transform.localPosition.x;
					_boss_shot_manager.GetChild (13).GetChild (i).gameObject.GetComponent<Enemy_shot> ().y = _Dorothy.transform.localPosition.y;
					_boss_shot_manager.GetChild (13).GetChild (i).gameObject.SetActive (true);
					break;
				}
			}
			break;
		case "witch_north_attack_5_shot":
			// Runs over 226 frames and restores the objects it hides when it finishes.
			StartCoroutine ("witch_north_attack_5_ing");
			break;





		//die 관련
		case "meteor_end":
			// Puts the skeleton back on the looping idle animation.
			skeletonAnimation.AnimationState.SetAnimation(0, "idle",true);
			break;
		case "die_end":
			// Restores the 0.3 time scale that die set.
			Time.timeScale = 1;
			// Opens the room door before this object is turned off.
			_door.GetComponent<boss_room_door> ().open ();
			// Deactivating the object also ends its coroutines and physics.
			gameObject.SetActive(false);
			break;
		case "oz1_die_end":
			Time.timeScale = 1;
			// Hands over to the next oz stage: child 1 of the shared parent is moved to this
			// body's spot, 0.79 lower, before it is enabled. On its first activation its own Start
			// then runs from that position.
			transform.parent.GetChild(1).gameObject.GetComponent<Boss_AI>().oz_revival(transform.localPosition.x,transform.localPosition.y-0.79f);
			transform.parent.GetChild(1).gameObject.SetActive (true);
			gameObject.SetActive(false);
			break;
		case "oz2_die_end":
			Time.timeScale = 1;
			// Same handover to child 2, placed 0.35 higher.
			transform.parent.GetChild(2).gameObject.GetComponent<Boss_AI>().oz_revival(transform.localPosition.x,transform.localPosition.y+0.35f);
			transform.parent.GetChild(2).gameObject.SetActive (true);
			gameObject.SetActive(false);
			break;
		case "oz3_die_end":
			Time.timeScale = 1;
			// The final oz stage opens the door like a normal boss death.
			_door.GetComponent<boss_room_door> ().open ();
			// The last oz stage opens the door. It then enables child 3 and opens talk 6 when
			// epic_talk_num is 6 (on the GM, as this stage hides itself below), and the portal otherwise.
			if (GlobalMember.Global.dorothyData.epic_talk_num == 6) {
				transform.parent.GetChild(3).gameObject.SetActive (true);
				GlobalMember.Global.balloon_num = 1;
				// talk_epic_go opens the balloon one frame later using
				// GlobalMember.Global.npc_num.
				_GM.GetComponent<GM> ().StartCoroutine (talk_epic_go ());
			} else {
				_portal.SetActive (true);
			}
			gameObject.SetActive(false);
			break;



		case "move_end":
			// Stops horizontal speed at the end of a moving stretch; direction is kept.
			MoveSpeed = 0;
			break;





		//여기서부터 사운드
		case "sound_champion_attack_6":
			// Passes 60 to the Waver's wave during champion's attack_6.
			_Waver.GetComponent<Waver>().wave(60);
			break;




		// Sound channels: the first of the three _sound_manager children that is not playing gets
		// the clip index. If all three are busy, the sound is skipped. The same pattern repeats
		// for every sound event below, each boss numbering its own sounds from 0.
		case "sound_scarecrow_step":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (0);
					break;
				}
			}
			break;
		case "sound_scarecrow_attack":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (1);
					break;
				}
			}
			break;
		case "sound_scarecrow_attack_4":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (2);
					break;
				}
			}
			break;
		case "sound_scarecrow_shot":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (3);
					break;
				}
			}
			break;
		case "sound_scarecrow_appear":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (4);
					break;
				}
			}
			break;
		case "sound_scarecrow_die":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (5);
					break;
				}
			}
			break;





		// Ironman's sounds, numbered 0 to 6, through the same three channels.
		case "sound_ironman_appear":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (0);
					break;
				}
			}
			break;

		case "sound_ironman_step":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (1);
					break;
				}
			}
			break;
		case "sound_ironman_attack":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (2);
					break;
				}
			}
			break;
		case "sound_ironman_attack_4":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (3);
					break;
				}
			}
			break;
		case "sound_ironman_steam":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (4);
					break;
				}
			}
			break;
		case "sound_ironman_stop":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (5);
					break;
				}
			}
			break;
		case "sound_ironman_die":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (6);
					break;
				}
			}
			break;







		// Lion's sounds, numbered 0 to 4.
		case "sound_lion_appear":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (0);
					break;
				}
			}
			break;
		case "sound_lion_step":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (1);
					break;
				}
			}
			break;
		case "sound_lion_attack":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (2);
					break;
				}
			}
			break;
		case "sound_lion_attack_4_ready":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (3);
					break;
				}
			}
			break;
		case "sound_lion_die":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (4);
					break;
				}
			}
			break;






		// Kalidah's sounds, numbered 0 to 8.
		case "sound_kalidah_appear":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (0);
					break;
				}
			}
			break;
		case "sound_kalidah_step":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (1);
					break;
				}
			}
			break;
		case "sound_kalidah_attack_1":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (2);
					break;
				}
			}
			break;
		case "sound_kalidah_attack_2":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (3);
					break;
				}
			}
			break;
		case "sound_kalidah_attack_2_ing":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (4);
					break;
				}
			}
			break;
		case "sound_kalidah_attack_4_ready":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (5);
					break;
				}
			}
			break;
		case "sound_kalidah_attack_4":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (6);
					break;
				}
			}
			break;
		case "sound_kalidah_attack_4_end":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (7);
					break;
				}
			}
			break;
		case "sound_kalidah_die":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (8);
					break;
				}
			}
			break;






		// oz1's sounds, numbered 0 to 5.
		case "sound_oz1_appear":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (0);
					break;
				}
			}
			break;
		case "sound_oz1_attack_1":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (1);
					break;
				}
			}
			break;
		case "sound_oz1_attack_2":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (2);
					break;
				}
			}
			break;
		case "sound_oz1_attack_3_ready":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (3);
					break;
				}
			}
			break;
		case "sound_oz1_attack_3":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (4);
					break;
				}
			}
			break;
		case "sound_oz1_die":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (5);
					break;
				}
			}
			break;






		// oz2's sounds, numbered 0 to 5.
		case "sound_oz2_attack_1_ready":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (0);
					break;
				}
			}
			break;
		case "sound_oz2_attack_1":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (1);
					break;
				}
			}
			break;
		case "sound_oz2_attack_2":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (2);
					break;
				}
			}
			break;
		case "sound_oz2_attack_3_ready":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (3);
					break;
				}
			}
			break;
		case "sound_oz2_attack_3":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (4);
					break;
				}
			}
			break;
		case "sound_oz2_die":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (5);
					break;
				}
			}
			break;






		// oz3's sounds, numbered 0 to 7.
		case "sound_oz3_attack_1":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (0);
					break;
				}
			}
			break;
		case "sound_oz3_attack_2":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (1);
					break;
				}
			}
			break;
		case "sound_oz3_attack_2_ing":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (2);
					break;
				}
			}
			break;
		case "sound_oz3_attack_3_ready":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (3);
					break;
				}
			}
			break;
		case "sound_oz3_attack_3_jump":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (4);
					break;
				}
			}
			break;
		case "sound_oz3_attack_3_end":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (5);
					break;
				}
			}
			break;
		case "sound_oz3_step":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (6);
					break;
				}
			}
			break;
		case "sound_oz3_die":
			for (int i = 0; i < 3; i++) {
				if (!_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().audio_s.isPlaying) {
					_sound_manager.GetChild (i).gameObject.GetComponent<boss_sound>().sound_play (7);
					break;
				}
			}
			break;
		}
	
	}

	/// <summary>
	/// Completes the current main quest only when this boss is the one it asks for. Each of
	/// main_q_num 0 to 4 pairs with one boss name. On a match, main_q_state becomes 2 before
	/// Quest_init and SaveData run, so both see the new state. Any other number or name changes
	/// nothing.
	/// </summary>
	void quest_success(){
		switch (GlobalMember.Global.dorothyData.main_q_num) {
		case 0:
			if (name == "scarecrow") {
				GlobalMember.Global.dorothyData.main_q_state = 2;
				_quest.GetComponent<quest_manager> ().Quest_init ();
				_GM.GetComponent<GM> ().SaveData ();
			}
			break;
		case 1:
			if (name == "ironman") {
				GlobalMember.Global.dorothyData.main_q_state = 2;
				_quest.GetComponent<quest_manager> ().Quest_init ();
				_GM.GetComponent<GM> ().SaveData ();
			}
			break;
		case 2:
			if (name == "lion") {
				GlobalMember.Global.dorothyData.main_q_state = 2;
				_quest.GetComponent<quest_manager> ().Quest_init ();
				_GM.GetComponent<GM> ().SaveData ();
			}
			break;
		case 3:
			if (name == "kalidah") {
				GlobalMember.Global.dorothyData.main_q_state = 2;
				_quest.GetComponent<quest_manager> ().Quest_init ();
				_GM.GetComponent<GM> ().SaveData ();
			}
			break;
		case 4:
			if (name == "oz_3") {
				GlobalMember.Global.dorothyData.main_q_state = 2;
				_quest.GetComponent<quest_manager> ().Quest_init ();
				_GM.GetComponent<GM> ().SaveData ();
			}
			break;

		}
	}


	/// <summary>
	/// Opens the story talk one frame later, as Camera_init.talk_epic_go does.
	/// </summary>
	public IEnumerator talk_epic_go(){
		// Waits one frame before opening the talk.
		yield return null;
		_talk_balloon.GetComponent<talk_balloon> ().talk_epic (GlobalMember.Global.npc_num);
	}

	/// <summary>
	/// Only moves the object; the caller enables it afterwards.
	/// </summary>
	public void oz_revival(float oz_x,float oz_y){
		transform.localPosition = new Vector3 (oz_x, oz_y, 0);
	}




	/// <summary>
	/// The pause between patterns. It loops idle, waits attack_tum_time seconds, turns toward the
	/// player, then hands control to pattern_select. Started from event_end, appear_end and the end
	/// of pattern_8, always by name.
	/// </summary>
	public IEnumerator attack_tum(){
		skeletonAnimation.AnimationState.SetAnimation (0, "idle", true);
		yield return YieldInstructionCache.WaitForSeconds (attack_tum_time);
			// The player's side is sampled once, after the wait, so the facing matches where the
			// player is when the next pattern begins.
			if(_Dorothy.transform.localPosition.x > transform.localPosition.x){
				HorizontalMotion = 1;
			}else{
				HorizontalMotion = -1;
			}
			transform.localScale = new Vector3 (-HorizontalMotion * scale, scale, 1.0f);
			pattern_select();
	
	}

	/// <summary>
	/// Fires on frames 0, 30 and 60 (i % 30 == 0), so at most three shots from the five-slot pool
	/// 12. A shot is skipped when all five are busy.
	/// </summary>
	public IEnumerator witch_north_attack_2_ing(){
		for (int i = 0; i < 61; i++) {
			if (i % 30 == 0) {
				for (int j = 0; j < 5; j++) {
					if (!_boss_shot_manager.GetChild (12).GetChild (j).gameObject.activeSelf) {
						_boss_shot_manager.GetChild (12).GetChild (j).gameObject.GetComponent<Enemy_shot> ().x = transform.localPosition.x+HorizontalMotion*0.8f;
						_boss_shot_manager.GetChild (12).GetChild (j).gameObject.GetComponent<Enemy_shot> ().y = transform.localPosition.y+1;
						_boss_shot_manager.GetChild (12).GetChild (j).gameObject.SetActive (true);
						break;
					}
				}
			}
			// One frame per iteration, so the spacing follows frame rate, not seconds.
			yield return null;
		}
	}

	public IEnumerator witch_north_attack_5_ing(){
		// Enables the map effect and hides the boss's child 3 for the length of the attack.
		_boss_map_pattern.GetChild (2).gameObject.SetActive (true);
		transform.GetChild (3).gameObject.SetActive (false);
		// Tries a shot on every 25th frame, i = 0, 25 ... 225: ten attempts into the eight-slot
		// pool 14.
		for (int i = 0; i < 226; i++) {
			if (i % 25 == 0) {
				for (int j = 0; j < 8; j++) {
					if (!_boss_shot_manager.GetChild (14).GetChild (j).gameObject.activeSelf) {
						// Random.Range(-60, 61) on ints gives -60..60, so shots fall from y 4.5 at
						// x between -6.0 and 6.0.
						_boss_shot_manager.GetChild (14).GetChild (j).gameObject.GetComponent<Enemy_shot> ().x = Random.Range(-60,61)*0.1f;
						_boss_shot_manager.GetChild (14).GetChild (j).gameObject.GetComponent<Enemy_shot> ().y = 4.5f;
						_boss_shot_manager.GetChild (14).GetChild (j).gameObject.SetActive (true);
						break;
					}
				}
			}
			yield return null;
		}
		// Undoes the two changes made at the start.
		_boss_map_pattern.GetChild (2).gameObject.SetActive (false);
		transform.GetChild (3).gameObject.SetActive (true);
	}

	/// <summary>
	/// Sets the base walking speed by name. Because pattern_select calls it every cycle, move_start
	/// speeds and the 1.2x to 2x boosts from earlier patterns never carry over. A name with no case
	/// keeps the current MoveSpeed.
	/// </summary>
	void speed_select(){
		switch (name) {
		case "scarecrow":
			MoveSpeed = 1.5f;
			break;
		case "ironman":
			MoveSpeed = 1.7f;
			break;
		case "lion":
			MoveSpeed = 2;
			break;
		case "kalidah":
			MoveSpeed = 1.8f;
			break;
		case "oz_1":
			MoveSpeed = 1.6f;
			break;
		case "oz_2":
			MoveSpeed = 1.5f;
			break;
		case "oz_3":
			MoveSpeed = 1.5f;
			break;
		case "blackwolf":
			MoveSpeed = 2.2f;
			break;
		case "queenbee":
			MoveSpeed = 2.0f;
			break;
		case "bigcrow":
			// Much higher than the walkers; pattern_8 doubles it again for the dive.
			MoveSpeed = 5;
			break;
		case "champion":
			MoveSpeed = 1.9f;
			break;
		case "monkeyking":
			MoveSpeed = 2;
			break;
		case "monkeyking_shadow":
			MoveSpeed = 2;
			break;
		case "witch_west":
			MoveSpeed = 2.0f;
			break;
		case "witch_north":
			MoveSpeed = 2.0f;
			break;
		}
	}

	/// <summary>
	/// Per-boss stats: MaxHp, soul reward, reinforcement stone cap, hit effect size and the two
	/// drop slots. Names without a drop entry keep item_pro at 0 and never drop items. Names
	/// without reinforce_stone_max keep 0, so die's Random.Range(1, 1) returns 1 and they drop one
	/// stone.
	/// </summary>
	void boss_data(){
		switch (name) {
		case "scarecrow":
			// scarecrow: 800 HP, 100 soul, 1 to 2 stones, item slot 0 always drops, slot 1 at 25%.
			MaxHp = 800;
			soul = 100;
			reinforce_stone_max = 2;

			effect_size = 0.9f;

			item_kind [0] = 2;
			item_num [0] = 9;
			item_pro [0] = 100;

			item_kind [1] = 1;
			item_num [1] = 4;
			item_pro [1] = 25;
			break;
		case "ironman":
			MaxHp = 1700;
			soul = 200;
			reinforce_stone_max = 3;

			effect_size = 1;

			item_kind [0] = 2;
			item_num [0] = 10;
			item_pro [0] = 100;

			item_kind [1] = 0;
			item_num [1] = 22;
			item_pro [1] = 25;
			break;
		case "lion":
			MaxHp = 2500;
			soul = 400;
			reinforce_stone_max = 4;

			effect_size = 1.1f;

			item_kind [0] = 2;
			item_num [0] = 11;
			item_pro [0] = 100;

			item_kind [1] = 0;
			item_num [1] = 12;
			item_pro [1] = 25;
			break;
		case "kalidah":
			MaxHp = 3500;
			soul = 700;
			reinforce_stone_max = 5;

			effect_size = 1.1f;

			item_kind [0] = 1;
			item_num [0] = 11;
			item_pro [0] = 25;

			// A zero chance turns slot 1 off for kalidah.
			item_kind [1] = 0;
			item_num [1] = 0;
			item_pro [1] = 0;
			break;
		case "oz_1":
			// oz_1 and oz_2 set no drops; only oz_3, the final stage, carries the item and stone
			// rewards.
			MaxHp = 2500;
			soul = 400;

			effect_size = 1.3f;
			break;
		case "oz_2":
			MaxHp = 2500;
			soul = 400;

			effect_size = 1;
			break;
		case "oz_3":
			MaxHp = 2500;
			soul = 400;
			reinforce_stone_max = 7;

			effect_size = 1.1f;

			item_kind [0] = 1;
			item_num [0] = 22;
			item_pro [0] = 25;

			item_kind [1] = 0;
			item_num [1] = 0;
			item_pro [1] = 0;
			break;
		case "blackwolf":
			MaxHp = 1000;
			soul = 500;
			break;
		case "queenbee":
			MaxHp = 1000;
			soul = 500;
			break;
		case "bigcrow":
			MaxHp = 1000;
			soul = 500;
			break;
		case "champion":
			MaxHp = 1000;
			soul = 500;
			break;
		case "monkeyking":
			MaxHp = 1000;
			soul = 500;
			break;
		case "monkeyking_shadow":
			MaxHp = 200;
			soul = 500;
			break;
		case "witch_west":
			MaxHp = 1000;
			soul = 500;
			break;
		case "witch_north":
			MaxHp = 1000;
			soul = 500;
			break;
		}
		// The bar gets its maximum here; hit later sends the current Hp.
		Hp_bar.gameObject.GetComponent<Boss_hp>().get_maxhp(MaxHp);
	}







	/// <summary>
	/// Chooses and starts one pattern coroutine. random is 0..9, so a test random &lt; k has a
	/// k-in-10 chance, and each else-if covers the band up to its own bound. speed_select runs
	/// first so the pattern starts from base speed. Bosses with an ultimate force it the first time
	/// Hp falls below their threshold, using Ultimate_bool to do so only once. After that it is
	/// only a random option.
	/// </summary>
	void pattern_select(){
		int random = Random.Range (0, 10);
		speed_select ();
		switch (name) {
		case "scarecrow":
			// scarecrow example: with MaxHp 800 the threshold is 400. The first cycle at Hp 399
			// forces pattern_U_scarecrow, and later cycles pick it on random 0 only.
			if (Hp < MaxHp * 0.5f && !Ultimate_bool) {
				Ultimate_bool = true;
				StartCoroutine ("pattern_U_scarecrow");
			} else if (Mathf.Abs (_Dorothy.transform.localPosition.x - transform.localPosition.x) > 4.5f) {
				if (Hp < MaxHp * 0.5f) {
					if (random < 1) {
						StartCoroutine ("pattern_U_scarecrow");
					} else {
						StartCoroutine ("pattern_1");
					}
				} else {
					StartCoroutine ("pattern_1");
				}
			} else {
				if (Hp < MaxHp * 0.5f) {
					if (random < 1) {
						StartCoroutine ("pattern_U_scarecrow");
					} else {
						StartCoroutine ("pattern_0");
					}
				} else {
					StartCoroutine ("pattern_0");
				}
			}
			break;

		case "ironman":
			if (Hp < MaxHp * 0.5f && !Ultimate_bool) {
				Ultimate_bool = true;
				StartCoroutine ("pattern_U_ironman");
			} else if (Mathf.Abs (_Dorothy.transform.localPosition.x - transform.localPosition.x) > 4.5f) {
				if (Hp < MaxHp * 0.5f) {
					if (random < 2) {
						StartCoroutine ("pattern_U_ironman");
					} else if (random < 7) {
						StartCoroutine ("pattern_1");
					} else {
						StartCoroutine ("pattern_0");
					}
				} else {
					if (random < 6) {
						StartCoroutine ("pattern_1");
					} else {
						StartCoroutine ("pattern_0");
					}
				}
			} else {
				if (Hp < MaxHp * 0.5f) {
					if (random < 2) {
						StartCoroutine ("pattern_U_ironman");
					} else {
						StartCoroutine ("pattern_0");
					}
				} else {
					StartCoroutine ("pattern_0");
				}
			}
			break;

		case "lion":
			if (Hp < MaxHp * 0.5f && !Ultimate_bool) {
				Ultimate_bool = true;
				StartCoroutine ("pattern_U_lion");
			} else if (Mathf.Abs (_Dorothy.transform.localPosition.x - transform.localPosition.x) < 3f) {
				if (Hp < MaxHp * 0.5f) {
					if (random < 2) {
						StartCoroutine ("pattern_U_lion");
					} else if (random < 3) {
						StartCoroutine ("pattern_2");
					} else if (random < 6) {
						StartCoroutine ("pattern_3");
					} else {
						StartCoroutine ("pattern_0");
					}
				} else {
					if (random < 1) {
						StartCoroutine ("pattern_2");
					} else if (random < 5) {
						StartCoroutine ("pattern_3");
					} else {
						StartCoroutine ("pattern_0");
					}
				}
			} else {
				if (Hp < MaxHp * 0.5f) {
					if (random < 2) {
						StartCoroutine ("pattern_U_lion");
					} else if (random < 3) {
						StartCoroutine ("pattern_2");
					} else {
						StartCoroutine ("pattern_0");
					}
				} else {
					if (random < 1) {
						StartCoroutine ("pattern_2");
					} else {
						StartCoroutine ("pattern_0");
					}
				}
			}
			break;

		case "kalidah":
			// After its one forced ultimate, kalidah no longer checks Hp; rage_bool from that
			// ultimate raises its damage instead.
			if (Hp < MaxHp * 0.5f && !Ultimate_bool) {
				Ultimate_bool = true;
				StartCoroutine ("pattern_U_kalidah");
			} else if (Mathf.Abs (_Dorothy.transform.localPosition.x - transform.localPosition.x) < 3f) {
				if (random < 1) {
					StartCoroutine ("pattern_2");
				} else if (random < 4) {
					StartCoroutine ("pattern_3");
				} else if (random < 6) {
					StartCoroutine ("pattern_4");
				} else {
					StartCoroutine ("pattern_0");
				}
			} else {
				if (random < 1) {
					StartCoroutine ("pattern_2");
				} else if (random < 4) {
					StartCoroutine ("pattern_4");
				} else {
					StartCoroutine ("pattern_0");
				}
			}
			break;

		case "oz_1":
			// oz_1 never checks distance or Hp: 20% pattern_3, 10% pattern_5, 30% pattern_1 and
			// 40% pattern_0.
			if (random < 2) {
				StartCoroutine ("pattern_3");
			} else if (random < 3) {
				StartCoroutine ("pattern_5");
			} else if (random < 6) {
				StartCoroutine ("pattern_1");
			} else {
				StartCoroutine ("pattern_0");
			}
			break;

		case "oz_2":
			// oz_2 never uses pattern_0; up close it is 10% pattern_5, 30% pattern_3 and 60%
			// pattern_1.
			if (Mathf.Abs (_Dorothy.transform.localPosition.x - transform.localPosition.x) < 3f) {
				if (random < 1) {
					StartCoroutine ("pattern_5");
				} else if (random < 4) {
					StartCoroutine ("pattern_3");
				} else {
					StartCoroutine ("pattern_1");
				}
			} else {
				if (random < 1) {
					StartCoroutine ("pattern_5");
				} else {
					StartCoroutine ("pattern_1");
				}
			}
			break;

		case "oz_3":
			// oz_3 has no Ultimate_bool gate, so its ultimate stays a flat 20% from the first
			// cycle.
			if (random < 2) {
				StartCoroutine ("pattern_U_oz");
			} else if (random < 3) {
				StartCoroutine ("pattern_5");
			} else {
				StartCoroutine ("pattern_0");
			}
			break;

		case "blackwolf":
			// The later bosses use 0.9 of MaxHp as their threshold, e.g. 900 of 1000.
			if (Hp < MaxHp * 0.9f && !Ultimate_bool) {
				Ultimate_bool = true;
				StartCoroutine ("pattern_U_wolf");
			} else if (Hp < MaxHp * 0.9f) {
				if (random < 1) {
					StartCoroutine ("pattern_U_wolf");
				} else if (random < 2) {
					StartCoroutine ("pattern_2");
				} else if (random < 5) {
					StartCoroutine ("pattern_6");
				} else {
					StartCoroutine ("pattern_0");
				}
			} else {
				if (random < 1) {
					StartCoroutine ("pattern_2");
				} else if (random < 4) {
					StartCoroutine ("pattern_6");
				} else {
					StartCoroutine ("pattern_0");
				}
			}
			break;

		case "queenbee":
			if (Mathf.Abs (_Dorothy.transform.localPosition.x - transform.localPosition.x) > 4.5f) {
				if (random < 2) {
					StartCoroutine ("pattern_3");
				} else if (random < 7) {
					StartCoroutine ("pattern_1");
				} else {
					StartCoroutine ("pattern_0");
				}
			} else {
				if (random < 3) {
					StartCoroutine ("pattern_3");
				} else {
					StartCoroutine ("pattern_0");
				}
			}
			break;

		case "bigcrow":
			// bigcrow ignores distance and Hp: 30% pattern_3, 30% pattern_7, 40% the dive in
			// pattern_8.
			if (random < 3) {
				StartCoroutine ("pattern_3");
			} else if (random < 6) {
				StartCoroutine ("pattern_7");
			} else {
				StartCoroutine ("pattern_8");
			}
			break;

		case "champion":
			if (Hp < MaxHp * 0.9f && !Ultimate_bool) {
				Ultimate_bool = true;
				StartCoroutine ("pattern_U_champion");
			} else if (Mathf.Abs (_Dorothy.transform.localPosition.x - transform.localPosition.x) > 5.5f) {
				if (Hp < MaxHp * 0.9f) {
					if (random < 1) {
						StartCoroutine ("pattern_U_champion");
					} else if (random < 2) {
						StartCoroutine ("pattern_4");
					} else if (random < 4) {
						StartCoroutine ("pattern_1");
					} else {
						StartCoroutine ("pattern_0");
					}
				} else {
					if (random < 2) {
						StartCoroutine ("pattern_4");
					} else if (random < 9) {
						StartCoroutine ("pattern_1");
					} else {
						StartCoroutine ("pattern_0");
					}
				}
			} else {
				if (Hp < MaxHp * 0.9f) {
					if (random < 2) {
						StartCoroutine ("pattern_U_champion");
					} else if (random < 4) {
						StartCoroutine ("pattern_4");
					} else {
						StartCoroutine ("pattern_0");
					}
				} else {
					if (random < 2) {
						StartCoroutine ("pattern_4");
					} else {
						StartCoroutine ("pattern_0");
					}
				}
			}
			break;

		case "monkeyking":
			if (Hp < MaxHp * 0.9f && !Ultimate_bool) {
				Ultimate_bool = true;
				StartCoroutine ("pattern_U_monkeyking");
			} else if (Mathf.Abs (_Dorothy.transform.localPosition.x - transform.localPosition.x) > 5.5f) {
				// The ultimate is only offered while child 1, the shadow copy, is inactive.
				if (Hp < MaxHp * 0.9f && !transform.parent.GetChild (1).gameObject.activeSelf) {
					if (random < 1) {
						StartCoroutine ("pattern_U_monkeyking");
					} else if (random < 2) {
						StartCoroutine ("pattern_4");
					} else if (random < 4) {
						StartCoroutine ("pattern_1");
					} else {
						StartCoroutine ("pattern_0");
					}
				} else {
					if (random < 2) {
						StartCoroutine ("pattern_4");
					} else if (random < 9) {
						StartCoroutine ("pattern_1");
					} else {
						StartCoroutine ("pattern_0");
					}
				}
			} else {
				if (Hp < MaxHp * 0.9f && !transform.parent.GetChild (1).gameObject.activeSelf) {
					if (random < 2) {
						StartCoroutine ("pattern_U_monkeyking");
					} else if (random < 4) {
						StartCoroutine ("pattern_4");
					} else {
						StartCoroutine ("pattern_0");
					}
				} else {
					if (random < 2) {
						StartCoroutine ("pattern_4");
					} else {
						StartCoroutine ("pattern_0");
					}
				}
			}
			break;
		case "monkeyking_shadow":
			if (Mathf.Abs (_Dorothy.transform.localPosition.x - transform.localPosition.x) > 5.5f) {
				if (random < 2) {
					StartCoroutine ("pattern_4");
				} else if (random < 5) {
					StartCoroutine ("pattern_1");
				} else {
					StartCoroutine ("pattern_0");
				}
			} else {
				if (random < 2) {
					StartCoroutine ("pattern_4");
				} else {
					StartCoroutine ("pattern_0");
				}
			}
			break;

		case "witch_west":
			if (Hp < MaxHp * 0.9f && !Ultimate_bool) {
				Ultimate_bool = true;
				StartCoroutine ("pattern_U_witchwest");
			} else if (Mathf.Abs (_Dorothy.transform.localPosition.x - transform.localPosition.x) < 2.5f) {
				if (Hp < MaxHp * 0.9f) {
					if (random < 1) {
						StartCoroutine ("pattern_U_witchwest");
					} else if (random < 3) {
						StartCoroutine ("pattern_6");
					} else if (random < 5) {
						StartCoroutine ("pattern_9");
					} else if (random < 7) {
						StartCoroutine ("pattern_3");
					} else {
						StartCoroutine ("pattern_7");
					}
				} else {
					if (random < 2) {
						StartCoroutine ("pattern_6");
					} else if (random < 4) {
						StartCoroutine ("pattern_9");
					} else if (random < 7) {
						StartCoroutine ("pattern_3");
					} else {
						StartCoroutine ("pattern_7");
					}
				}
			} else {
				if (Hp < MaxHp * 0.9f) {
					if (random < 1) {
						StartCoroutine ("pattern_U_witchwest");
					} else if (random < 4) {
						StartCoroutine ("pattern_6");
					} else if (random < 6) {
						StartCoroutine ("pattern_3");
					} else {
						StartCoroutine ("pattern_1");
					}
				} else {
					if (random < 2) {
						StartCoroutine ("pattern_6");
					} else if (random < 6) {
						StartCoroutine ("pattern_3");
					} else {
						StartCoroutine ("pattern_1");
					}
				}
			}
			break;
		case "witch_north":
			if (Hp < MaxHp * 0.9f && !Ultimate_bool) {
				Ultimate_bool = true;
				StartCoroutine ("pattern_U_witchnorth");
			} else if (Mathf.Abs (_Dorothy.transform.localPosition.x - transform.localPosition.x) < 2.5f) {
				// Below 0.8 of MaxHp (800 of 1000) witch_north always starts
				// pattern_End_witchnorth. The forced first ultimate above still takes priority
				// over it.
				if (Hp < MaxHp * 0.8f) {
					StartCoroutine ("pattern_End_witchnorth");
				} else if (Hp < MaxHp * 0.9f) {
					if (random < 1) {
						StartCoroutine ("pattern_U_witchnorth");
					} else if (random < 2) {
						StartCoroutine ("pattern_3");
					} else if (random < 3) {
						StartCoroutine ("pattern_5");
					} else if (random < 4) {
						StartCoroutine ("pattern_9");
					} else if (random < 6) {
						StartCoroutine ("pattern_10");
					} else if (random < 8) {
						StartCoroutine ("pattern_6");
					} else {
						StartCoroutine ("pattern_1");
					}
				} else {
					if (random < 2) {
						StartCoroutine ("pattern_3");
					} else if (random < 3) {
						StartCoroutine ("pattern_5");
					} else if (random < 4) {
						StartCoroutine ("pattern_9");
					} else if (random < 6) {
						StartCoroutine ("pattern_10");
					} else if (random < 8) {
						StartCoroutine ("pattern_6");
					} else {
						StartCoroutine ("pattern_1");
					}
				}
			} else {
				if (Hp < MaxHp * 0.8f) {
					StartCoroutine ("pattern_End_witchnorth");
				} else if (Hp < MaxHp * 0.9f) {
					if (random < 1) {
						// pattern_U_witchwest runs the same steps as pattern_U_witchnorth.
						StartCoroutine ("pattern_U_witchwest");
					} else if (random < 3) {
						StartCoroutine ("pattern_3");
					} else if (random < 5) {
						StartCoroutine ("pattern_9");
					} else if (random < 7) {
						StartCoroutine ("pattern_10");
					} else {
						StartCoroutine ("pattern_1");
					}
				} else {
					if (random < 2) {
						StartCoroutine ("pattern_3");
					} else if (random < 4) {
						StartCoroutine ("pattern_9");
					} else if (random < 6) {
						StartCoroutine ("pattern_10");
					} else {
						StartCoroutine ("pattern_1");
					}
				}
			}
			break;
		}




	}







	/// <summary>
	/// Chooses a melee attack for pattern_0: the animation name, the distance to close to and its
	/// damage. Random.Range(1, 3) gives 1 or 2, for attack_1 or attack_2. random is declared in the
	/// first case and assigned in each case before use. Names with no case leave all three values
	/// from the previous pick.
	/// </summary>
	void short_attack_select(){
		switch (name) {
		case "scarecrow":
			int random = Random.Range (1, 3);
			attack_name = "attack_" + string.Format ("{0}", random);
			if (random == 1) {
				attack_dis = 2;
				ATK = 15;
			} else {
				attack_dis = 3;
				ATK = 20;
			}
			break;

		case "ironman":
			random = Random.Range (1, 3);
			attack_name = "attack_" + string.Format ("{0}", random);
			if (random == 1) {
				attack_dis = 2.5f;
				ATK = 25;
			} else {
				attack_dis = 3.5f;
				ATK = 35;
			}
			break;

		case "lion":
			random = Random.Range (1, 3);
			attack_name = "attack_" + string.Format ("{0}", random);
			if (random == 1) {
				attack_dis = 2;
				ATK = 35;
			} else {
				attack_dis = 5;
				ATK = 50;
			}
			break;

		case "kalidah":
			random = Random.Range (1, 3);
			attack_name = "attack_" + string.Format ("{0}", random);
			if (random == 1) {
				// After kalidah's ultimate sets rage_bool, both attacks reach 2.2 instead of 2 and
				// hit harder.
				if (rage_bool) {
					attack_dis = 2.2f;
					ATK = 65;
				} else {
					attack_dis = 2;
					ATK = 45;
				}
			} else {
				if (rage_bool) {
					attack_dis = 2.2f;
					ATK = 35;
				} else {
					attack_dis = 2;
					ATK = 20;
				}
			}
			break;

		case "oz_1":
			attack_name = "attack_1";
			attack_dis = 2;
			ATK = 55;
			break;

		case "oz_3":
			random = Random.Range (1, 3);
			attack_name = "attack_" + string.Format ("{0}", random);
			if (random == 1) {
				attack_dis = 3;
				ATK = 70;
			} else {
				attack_dis = 2;
				ATK = 45;
			}
			break;

		case "blackwolf":
			random = Random.Range (1, 3);
			attack_name = "attack_" + string.Format ("{0}", random);
			if (random == 1) {
				attack_dis = 2;
				ATK = 100;
			} else {
				attack_dis = 4;
				ATK = 150;
			}
			break;

		case "queenbee":
			attack_name = "attack_1";
			attack_dis = 1.5f;
			ATK = 100;
			break;

		case "champion":
			// Random.Range(1, 5) gives 1..4, and 3 is remapped to 1. That makes attack_1 50%,
			// attack_2 25% and attack_4 25%, with attack_4 taking the final else at distance 4 and
			// ATK 200.
			random = Random.Range (1, 5);
			if (random == 3) {
				random = 1;
			}
			attack_name = "attack_" + string.Format ("{0}", random);
			if (random == 1) {
				attack_dis = 3.5f;
				ATK = 100;
			} else if (random == 2) {
				attack_dis = 3.5f;
				ATK = 120;
			} else {
				attack_dis = 4;
				ATK = 200;
			}
			break;

		case "monkeyking":
			random = Random.Range (1, 3);
			attack_name = "attack_" + string.Format ("{0}", random);
			if (random == 1) {
				attack_dis = 3;
				ATK = 150;
			} else {
				attack_dis = 3;
				ATK = 200;
			}
			break;
		case "monkeyking_shadow":
			random = Random.Range (1, 3);
			attack_name = "attack_" + string.Format ("{0}", random);
			if (random == 1) {
				attack_dis = 3;
				ATK = 80;
			} else {
				attack_dis = 3;
				ATK = 100;
			}
			break;
		}
	}

	/// <summary>
	/// Plays the ranged attack for pattern_1 by name. The boss is held still, and the animation's
	/// move_start or shot events do the rest. Names not listed play nothing, and MoveSpeed is still
	/// zeroed.
	/// </summary>
	void long_attack_select(){
		if (name == "scarecrow" || name == "ironman") {
			skeletonAnimation.AnimationState.SetAnimation(0, "attack_3", false);
		}else if(name =="oz_1" || name =="queenbee"){
			skeletonAnimation.AnimationState.SetAnimation(0, "attack_2", false);
		}else if(name =="oz_2"){
			// oz_2 picks attack_1 or attack_2 at random with fixed damage 75.
			ATK = 75;
			int random = Random.Range (1, 3);
			attack_name = "attack_" + string.Format ("{0}", random);
			skeletonAnimation.AnimationState.SetAnimation(0, attack_name, false);
		}else if(name =="champion"){
			skeletonAnimation.AnimationState.SetAnimation(0, "attack_5", false);
		}else if(name =="monkeyking" || name =="monkeyking_shadow"){
			skeletonAnimation.AnimationState.SetAnimation(0, "attack_4", false);
		}else if(name =="witch_west"){
			skeletonAnimation.AnimationState.SetAnimation(0, "attack_1", false);
		}else if(name =="witch_north"){
			int random = Random.Range (1, 3);
			attack_name = "attack_" + string.Format ("{0}", random);
			skeletonAnimation.AnimationState.SetAnimation(0, attack_name, false);
		}
		// Runs after SetAnimation but in the same call, before any event of the new animation can
		// set a speed.
		MoveSpeed = 0;
	}



	/// <summary>
	/// Walks toward the player each frame, re-facing them, until the horizontal gap is under
	/// attack_dis, then plays the chosen attack. Movement comes from WalkMotion using this
	/// HorizontalMotion and the base MoveSpeed. The loop has no time limit and runs until the gap
	/// closes or coroutines are stopped.
	/// </summary>
	public IEnumerator pattern_0(){
		skeletonAnimation.AnimationState.SetAnimation(0, "walk", true);
		short_attack_select ();
		while (true) {
			if(_Dorothy.transform.localPosition.x > transform.localPosition.x){
				HorizontalMotion = 1;
			}else{
				HorizontalMotion = -1;
			}
			transform.localScale = new Vector3 (-HorizontalMotion * scale, scale, 1.0f);
			if (Mathf.Abs (_Dorothy.transform.localPosition.x - transform.localPosition.x) < attack_dis) {
				MoveSpeed = 0;
				skeletonAnimation.AnimationState.SetAnimation(0, attack_name, false);
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Faces the player, waits one frame, then starts the ranged attack.
	/// </summary>
	public IEnumerator pattern_1(){
		if(_Dorothy.transform.localPosition.x > transform.localPosition.x){
			HorizontalMotion = 1;
		}else{
			HorizontalMotion = -1;
		}
		transform.localScale = new Vector3 (-HorizontalMotion * scale, scale, 1.0f);
		yield return null;
		long_attack_select ();
	}

	/// <summary>
	/// Jumps away from the player. HorizontalMotion points away, but scale uses +HorizontalMotion,
	/// so the body keeps facing the player. With the player to the right, HorizontalMotion is -1
	/// and the x scale is -scale, the same as facing right. The jump_back_move_start event supplies
	/// the speed.
	/// </summary>
	public IEnumerator pattern_2(){
		skeletonAnimation.AnimationState.SetAnimation(0, "jump_back", true);
		if(_Dorothy.transform.localPosition.x > transform.localPosition.x){
			HorizontalMotion = -1;
		}else{
			HorizontalMotion = 1;
		}
		transform.localScale = new Vector3 (HorizontalMotion * scale, scale, 1.0f);
		yield return null;
	}

	/// <summary>
	/// Sets the damage of attack_3 for the bosses listed, waits a frame, then plays it standing.
	/// Other names keep the last ATK.
	/// </summary>
	public IEnumerator pattern_3(){
		switch (name) {
		case "lion":
			ATK = 50;
			break;
		case "kalidah":
			if (rage_bool) {
				ATK = 90;
			} else {
				ATK = 60;
			}
			break;
		case "oz_1":
			ATK = 90;
			break;
		case "oz_2":
			ATK = 100;
			break;
		case "queenbee":
			ATK = 150;
			break;
		}
		yield return null;
		MoveSpeed = 0;
		skeletonAnimation.AnimationState.SetAnimation(0, "attack_3", false);
	}

	/// <summary>
	/// Stops, faces the player and plays the heavy attack. Kalidah uses attack_4; champion and both
	/// monkeys use attack_3 at ATK 200. Any other name plays nothing.
	/// </summary>
	public IEnumerator pattern_4(){
		MoveSpeed = 0;
		if(_Dorothy.transform.localPosition.x > transform.localPosition.x){
			HorizontalMotion = 1;
		}else{
			HorizontalMotion = -1;
		}
		transform.localScale = new Vector3 (-HorizontalMotion * scale, scale, 1.0f);
		if (name == "kalidah") {
			if (rage_bool) {
				ATK = 100;
			} else {
				ATK = 80;
			}
			skeletonAnimation.AnimationState.SetAnimation(0, "attack_4", false);
		}else if(name =="champion" || name =="monkeyking" || name == "monkeyking_shadow"){
			ATK = 200;
			skeletonAnimation.AnimationState.SetAnimation(0, "attack_3", false);
		}
		yield return null;
	}

	/// <summary>
	/// Backs off for 40 to 99 frames, since Random.Range(40, 100) on ints excludes 100, at 1.3
	/// times the speed, e.g. 1.6 becomes 2.08. It keeps facing the player as pattern_2 does, then
	/// stops and calls pattern_select directly, skipping attack_tum's idle pause.
	/// </summary>
	public IEnumerator pattern_5(){
		skeletonAnimation.AnimationState.SetAnimation(0, "walk_back", true);
		MoveSpeed *= 1.3f;
		int back_ran = Random.Range (40, 100);
		for (int i = 0; i < back_ran; i++) {
			if(_Dorothy.transform.localPosition.x > transform.localPosition.x){
				HorizontalMotion = -1;
			}else{
				HorizontalMotion = 1;
			}
			transform.localScale = new Vector3 (HorizontalMotion * scale, scale, 1.0f);
			yield return null;
		}
		MoveSpeed = 0;
		yield return null;
		pattern_select ();
	}

	/// <summary>
	/// ATK 150 for attack_4, played standing after one frame.
	/// </summary>
	public IEnumerator pattern_6(){
		ATK = 150;
		yield return null;
		MoveSpeed = 0;
		skeletonAnimation.AnimationState.SetAnimation(0, "attack_4", false);
	}

	/// <summary>
	/// Only witch_west raises ATK here; others keep the last value.
	/// </summary>
	public IEnumerator pattern_7(){
		if (name == "witch_west") {
			ATK = 250;
		}
		yield return null;
		MoveSpeed = 0;
		skeletonAnimation.AnimationState.SetAnimation(0, "attack_2", false);
	}

	/// <summary>
	/// bigcrow's dive. It hovers still for one second, then aims at where the player is at that
	/// moment and flies there at double speed, without tracking them.
	/// </summary>
	public IEnumerator pattern_8(){
		ATK = 150;
		MoveSpeed = 0;
		yield return YieldInstructionCache.WaitForSeconds (1.0f);
		speed_select ();
		skeletonAnimation.AnimationState.SetAnimation(0, "attack_1", true);
		MoveSpeed *= 2;
		if(_Dorothy.transform.localPosition.x > transform.localPosition.x){
			HorizontalMotion = 1;
		}else{
			HorizontalMotion = -1;
		}
		transform.localScale = new Vector3 (-HorizontalMotion * scale, scale, 1.0f);
		dorothy_x = _Dorothy.transform.localPosition.x;
		dorothy_y = _Dorothy.transform.localPosition.y;

		disx = dorothy_x - transform.localPosition.x;
		disy = dorothy_y - transform.localPosition.y;

		// Splits the doubled speed so |x speed| + |y speed| equals it. unitx is a magnitude, since
		// HorizontalMotion gives the sign, and unity keeps the sign of disy. Example: speed 5
		// becomes 10; dx 6 and dy -4 give unitx 0.6 and unity -0.4, so x speed 6 and y speed -4.
		unitx = System.Math.Abs (disx) / (System.Math.Abs (disx)+System.Math.Abs (disy));
		unity = disy / (System.Math.Abs (disx)+System.Math.Abs (disy));

		MoveSpeed_y = MoveSpeed * unity;
		MoveSpeed *= unitx;

		while (true) {
			// Once within 0.1 of the target's y, or past it, the vertical speed is reversed,
			// turning the dive into a climb.
			if((dorothy_y - transform.localPosition.y) * System.Math.Sign (disy) < 0.1f){
				MoveSpeed_y *= -1;
				break;
			}
			yield return null;
		}
		// Climbs at the reversed speed until back at fly_y, still moving horizontally, then stops
		// and returns to attack_tum.
		while (true) {
			if(transform.localPosition.y >= fly_y){
				break;
			}
			yield return null;
		}
		MoveSpeed_y = 0;
		HorizontalMotion = 0;
		StartCoroutine ("attack_tum");
	}

	/// <summary>
	/// The blink animation's witch_*_blink events do the repositioning.
	/// </summary>
	public IEnumerator pattern_9(){
		yield return null;
		MoveSpeed = 0;
		skeletonAnimation.AnimationState.SetAnimation(0, "blink", false);
	}

	/// <summary>
	/// The blink_attack animation's witch_north_blink_attack event places the strike and sets its
	/// damage.
	/// </summary>
	public IEnumerator pattern_10(){
		yield return null;
		MoveSpeed = 0;
		skeletonAnimation.AnimationState.SetAnimation(0, "blink_attack", false);
	}

	/// <summary>
	/// Summons the two objects at parent children 1 and 2. They are turned off first so that
	/// enabling them again restarts them even if still active. After 0.5 s they are placed 3 units
	/// above the player, at (i - 1.5) * 4, i.e. -2 and +2 units from the player's x.
	/// </summary>
	public IEnumerator pattern_U_scarecrow(){
		skeletonAnimation.AnimationState.SetAnimation(0, "attack_4", false);
		MoveSpeed = 0;
		for (int i = 1; i < 3; i++) {
			transform.parent.GetChild (i).gameObject.SetActive (false);
		}
		yield return YieldInstructionCache.WaitForSeconds (0.5f);
		for (int i = 1; i < 3; i++) {
			transform.parent.GetChild (i).transform.localPosition = new Vector3 (_Dorothy.transform.localPosition.x + (i - 1.5f) * 4f, _Dorothy.transform.localPosition.y + 3, 0);
			transform.parent.GetChild (i).gameObject.SetActive (true);
		}

	}

	/// <summary>
	/// Retreats for 120 frames at 1.2x speed while facing the player, with ATK 70 already set. It
	/// then stops, sets HorizontalMotion toward the player and plays attack_4.
	/// </summary>
	public IEnumerator pattern_U_ironman(){
		skeletonAnimation.AnimationState.SetAnimation(0, "walk", true);
		MoveSpeed *= 1.2f;
		ATK = 70;

		for (int i = 0; i < 120; i++) {
			if(_Dorothy.transform.localPosition.x > transform.localPosition.x){
				HorizontalMotion = -1;
			}else{
				HorizontalMotion = 1;
			}
			transform.localScale = new Vector3 (HorizontalMotion * scale, scale, 1.0f);
			yield return null;
		}
		MoveSpeed = 0;

		if (_Dorothy.transform.localPosition.x > transform.localPosition.x) {
			HorizontalMotion = 1;
		} else {
			HorizontalMotion = -1;
		}
		skeletonAnimation.AnimationState.SetAnimation(0, "attack_4", false);
	}

	/// <summary>
	/// Faces the player, stands still and plays attack_4_ready. lion_U_count = 4 sets how many
	/// lion_ultimate_end events the charge sequence runs before attack_4_end.
	/// </summary>
	public IEnumerator pattern_U_lion(){
		if(_Dorothy.transform.localPosition.x > transform.localPosition.x){
			HorizontalMotion = 1;
		}else{
			HorizontalMotion = -1;
		}
		ATK = 60;
		transform.localScale = new Vector3 (-HorizontalMotion * scale, scale, 1.0f);
		lion_U_count = 4;
		MoveSpeed = 0;
		skeletonAnimation.AnimationState.SetAnimation(0, "attack_4_ready", false);
		yield return null;
	}

	/// <summary>
	/// One-time rage for kalidah. It sets rage_bool for stronger attacks, tints the skeleton red
	/// and plays appear. The scale field then grows 0.01 per frame until capped at 1.2 (about
	/// twenty frames from 1.0). Later flips therefore use the larger size.
	/// </summary>
	public IEnumerator pattern_U_kalidah(){
		rage_bool = true;
		MoveSpeed = 0;
		skeletonAnimation.AnimationState.SetAnimation(0, "appear", false);
		skeletonAnimation.skeleton.SetColor (new Color (1, 0.7f, 0.7f));
		while (true) {
			scale += 0.01f;
			// Writes a positive x scale, which under the facing rule means facing left.
			transform.localScale = new Vector3 (scale, scale, 1.0f);
			if(scale >= 1.2f){
				scale = 1.2f;
				transform.localScale = new Vector3 (scale, scale, 1.0f);
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// attack_3_ready's oz3_jump event starts oz_up_down, which does the actual attack.
	/// </summary>
	public IEnumerator pattern_U_oz(){
		HorizontalMotion = 0;
		skeletonAnimation.AnimationState.SetAnimation(0, "attack_3_ready", false);
		yield return null;
	}

	/// <summary>
	/// The oz leap. Gravity is switched off and the body rises 0.5 per frame to y 9, e.g. from 2 in
	/// 14 frames. It hovers 1.0 to 2.9 seconds (Random.Range(10, 30) * 0.1), then drops onto the
	/// player's x with heavy gravity. Normal gravity returns once y reaches 2.1.
	/// </summary>
	public IEnumerator oz_up_down(){
		Enemybody.gravityScale = 0;
		ATK = 120;
		float oz_x = transform.localPosition.x;
		float oz_y = transform.localPosition.y;
		while (true) {
			oz_y += 0.5f;
			transform.localPosition = new Vector3 (oz_x, oz_y, 0);
			if (oz_y >= 9) {
				oz_y = 9;
				transform.localPosition = new Vector3 (oz_x, oz_y, 0);
				break;
			}
			yield return null;
		}
		float oz_U_time = Random.Range (10, 30) * 0.1f;
		yield return YieldInstructionCache.WaitForSeconds (oz_U_time);
		// The x used is the player's position 0.1 s before the body moves over it.
		oz_x = _Dorothy.transform.localPosition.x;
		yield return YieldInstructionCache.WaitForSeconds (0.1f);
		transform.localPosition = new Vector3 (oz_x, oz_y, 0);
		// Gravity 150 makes the fall near instant; the loop below resets it to 1 once y is at or
		// below 2.1.
		Enemybody.gravityScale = 150;
		yield return YieldInstructionCache.WaitForSeconds (0.1f);
		skeletonAnimation.AnimationState.SetAnimation(0, "attack_3_end", false);
		while (true) {
			if(transform.localPosition.y <= 2.1f){
				Enemybody.gravityScale = 1;
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Restarts map effect 0: it is turned off this frame and back on the next, so it runs again
	/// even if still active.
	/// </summary>
	public IEnumerator pattern_U_wolf(){
		MoveSpeed = 0;
		skeletonAnimation.AnimationState.SetAnimation(0, "attack_3", false);
		_boss_map_pattern.GetChild (0).gameObject.SetActive (false);
		yield return null;
		_boss_map_pattern.GetChild (0).gameObject.SetActive (true);
	}

	/// <summary>
	/// Faces the player and plays attack_6 at ATK 200; that animation's sound event shakes the
	/// Waver.
	/// </summary>
	public IEnumerator pattern_U_champion(){
		ATK = 200;
		if(_Dorothy.transform.localPosition.x > transform.localPosition.x){
			HorizontalMotion = 1;
		}else{
			HorizontalMotion = -1;
		}
		transform.localScale = new Vector3 (-HorizontalMotion * scale, scale, 1.0f);
		MoveSpeed = 0;
		skeletonAnimation.AnimationState.SetAnimation(0, "attack_6", false);
		yield return null;
	}

	/// <summary>
	/// Plays attack_5, whose bossmonkey_attack_5_copy event spawns the shadow.
	/// </summary>
	public IEnumerator pattern_U_monkeyking(){
		yield return null;
		MoveSpeed = 0;
		skeletonAnimation.AnimationState.SetAnimation(0, "attack_5", false);
	}

	public IEnumerator pattern_U_witchwest(){
		yield return null;
		MoveSpeed = 0;
		skeletonAnimation.AnimationState.SetAnimation(0, "attack_5", false);
	}

	public IEnumerator pattern_U_witchnorth(){
		yield return null;
		MoveSpeed = 0;
		skeletonAnimation.AnimationState.SetAnimation(0, "attack_5", false);
	}

	/// <summary>
	/// The closing move. It plays attack_6_finish, places slot 0 of pool 17 at (0, 7) and enables
	/// map effect 3. Slot 0 is used whether or not it is already active.
	/// </summary>
	public IEnumerator pattern_End_witchnorth(){
		yield return null;
		MoveSpeed = 0;
		skeletonAnimation.AnimationState.SetAnimation(0, "attack_6_finish", false);
		_boss_shot_manager.GetChild (17).GetChild (0).gameObject.GetComponent<Enemy_shot> ().x = 0;
		_boss_shot_manager.GetChild (17).GetChild (0).gameObject.GetComponent<Enemy_shot> ().y = 7;
		_boss_shot_manager.GetChild (17).GetChild (0).gameObject.SetActive (true);
		_boss_map_pattern.GetChild (3).gameObject.SetActive (true);
	}



	/// <summary>
	/// Velocity is applied in the physics step rather than per frame.
	/// </summary>
	void FixedUpdate()
	{
		WalkMotion ();
	}





	void WalkMotion()
	{
		// The whole velocity is replaced each step: x from HorizontalMotion * MoveSpeed and y from
		// MoveSpeed_y. Any vertical speed built up since the last step is discarded.
		Enemybody.velocity = new Vector2 (HorizontalMotion * MoveSpeed, MoveSpeed_y);
	}

	/// <summary>
	/// Called after the caller has already lowered Hp; this method does not subtract damage. It
	/// shows a hit effect from the first free of ten slots, scaled by effect_size, and runs die at
	/// 0 or below. The bar is updated last, so it reads the 0 that die sets even when Hp went
	/// negative.
	/// </summary>
	public void hit(){
		for (int i = 0; i < 10; i++) {
			if (!_effect_manager.GetChild (2).GetChild (i).gameObject.activeSelf) {
				_effect_manager.GetChild (2).GetChild (i).localPosition = transform.localPosition;
				_effect_manager.GetChild (2).GetChild (i).gameObject.GetComponent<effect_end> ()._size = effect_size;
				_effect_manager.GetChild (2).GetChild (i).gameObject.SetActive (true);
				break;
			}
		}
		if (Hp <= 0) {
			die ();
		}
		Hp_bar.GetComponent<Boss_hp> ().hp = Hp;
		Hp_bar.GetComponent<Boss_hp> ().trans_bar ();
	}

	/// <summary>
	/// Ends the fight. It stops every pattern coroutine, completes the quest and pays out stones,
	/// an extra drop, items and soul pickups at the boss's position. It then plays die and slows
	/// time to 0.3 until the die_end event restores it.
	/// </summary>
	void die(){
		StopAllCoroutines ();
		Hp = 0;
		transform.GetChild (0).gameObject.SetActive (false);
		transform.GetChild (1).gameObject.SetActive (false);
		quest_success ();
		_white_spark.SetActive (true);
		transform.GetChild (0).gameObject.SetActive (false);
		transform.GetChild (1).gameObject.SetActive (false);

		// 1 to reinforce_stone_max stones, e.g. 1..5 for kalidah, each taking the first free of
		// five slots. Stones beyond the free slots are lost.
		int reinforce_stone_count = Random.Range (1,reinforce_stone_max+1);
		for (int i = 0; i < reinforce_stone_count; i++) {
			for (int j = 0; j < 5; j++) {
				if (!_effect_manager.GetChild (3).GetChild (0).GetChild (j).gameObject.activeSelf) {
					_effect_manager.GetChild (3).GetChild (0).GetChild (j).localPosition = transform.localPosition;
					_effect_manager.GetChild (3).GetChild (0).GetChild (j).gameObject.SetActive (true);
					break;
				}
			}
		}

		int random = Random.Range (0, 100);
		// Chance of 20 + 5 * stage_num percent, e.g. 30% at stage 2, for one object from the
		// three-slot pool 3/1.
		if (random < 20+GlobalMember.Global.stage_num*5) {
			for (int i = 0; i < 3; i++) {
				if (!_effect_manager.GetChild (3).GetChild (1).GetChild (i).gameObject.activeSelf) {
					_effect_manager.GetChild (3).GetChild (1).GetChild (i).localPosition = transform.localPosition;
					_effect_manager.GetChild (3).GetChild (1).GetChild (i).gameObject.SetActive (true);
					break;
				}
			}
		}

		// Each slot drops at its item_pro chance in 100, so a slot of 0 never drops.
		if (Random.Range (0, 100) < item_pro [0])
		switch (item_kind[0]) {
		case 0:
			// An item whose inventory entry is -1 drops as the item; any other value drops a
			// reinforcement stone in its place.
			if (GlobalMember.Global.myWeapon_int [item_num [0]] == -1) {
				item_dorp (0);
			} else {
				reinforce_stone_drop ();
			}
			break;
		case 1:
			if (GlobalMember.Global.myClothes_int [item_num [0]] == -1) {
				item_dorp (0);
			} else {
				reinforce_stone_drop ();
			}
			break;
		case 2:
			if (GlobalMember.Global.myAccessory_int [item_num [0]] == -1) {
				item_dorp (0);
			} else {
				reinforce_stone_drop ();
			}
			break;
		}
			
		if (Random.Range (0, 100) < item_pro [1])
		switch (item_kind[1]) {
		case 0:
			if (GlobalMember.Global.myWeapon_int [item_num [1]] == -1) {
				item_dorp (1);
			} else {
				reinforce_stone_drop ();
			}
			break;
		case 1:
			if (GlobalMember.Global.myClothes_int [item_num [1]] == -1) {
				item_dorp (1);
			} else {
				reinforce_stone_drop ();
			}
			break;
		case 2:
			if (GlobalMember.Global.myAccessory_int [item_num [1]] == -1) {
				item_dorp (1);
			} else {
				reinforce_stone_drop ();
			}
			break;
		}

		// Pays soul out greedily in pickups of 125, 25, 5 and 1, one pool per size. Example: 700
		// gives five 125s (625), leaves 75 for three 25s and nothing more. 400 gives three 125s
		// and one 25. Each loop scans at most 20 slots, so a pool short of free slots pays out
		// fewer pickups.
		int original_soul = soul;
		int _soul_num = original_soul / 125;
		int number = _soul_num;
		for (int i = 0; i < 20; i++) {
			if (number == 0) {
				break;
			} else {
				if (!_effect_manager.GetChild (1).GetChild (3).GetChild (i).gameObject.activeSelf) {
					_effect_manager.GetChild (1).GetChild (3).GetChild (i).localPosition = transform.localPosition;
					_effect_manager.GetChild (1).GetChild (3).GetChild (i).gameObject.SetActive (true);
					number--;
				}
			}
		}
		original_soul = original_soul-  (_soul_num * 125);
		_soul_num = original_soul / 25;
		number = _soul_num;
		for (int i = 0; i < 20; i++) {
			if (number == 0) {
				break;
			} else {
				if (!_effect_manager.GetChild (1).GetChild (2).GetChild (i).gameObject.activeSelf) {
					_effect_manager.GetChild (1).GetChild (2).GetChild (i).localPosition = transform.localPosition;
					_effect_manager.GetChild (1).GetChild (2).GetChild (i).gameObject.SetActive (true);
					number--;
				}
			}
		}
		original_soul = original_soul-  (_soul_num * 25);
		_soul_num = original_soul / 5;
		number = _soul_num;
		for (int i = 0; i < 20; i++) {
			if (number == 0) {
				break;
			} else {
				if (!_effect_manager.GetChild (1).GetChild (1).GetChild (i).gameObject.activeSelf) {
					_effect_manager.GetChild (1).GetChild (1).GetChild (i).localPosition = transform.localPosition;
					_effect_manager.GetChild (1).GetChild (1).GetChild (i).gameObject.SetActive (true);
					number--;
				}
			}
		}
		original_soul = original_soul-  (_soul_num * 5);
		_soul_num = original_soul ;
		number = _soul_num;
		for (int i = 0; i < 20; i++) {
			if (number == 0) {
				break;
			} else {
				if (!_effect_manager.GetChild (1).GetChild (0).GetChild (i).gameObject.activeSelf) {
					_effect_manager.GetChild (1).GetChild (0).GetChild (i).localPosition = transform.localPosition;
					_effect_manager.GetChild (1).GetChild (0).GetChild (i).gameObject.SetActive (true);
					number--;
				}
			}
		}

		// Hides children 2 and 3 as well; children 0 and 1 were hidden above.
		transform.GetChild (2).gameObject.SetActive (false);
		transform.GetChild (3).gameObject.SetActive (false);

		// The die animation ends with die_end or an oz*_die_end event, which restores time and
		// removes the body.
		skeletonAnimation.AnimationState.SetAnimation(0, "die", false);


		// Zeroing HorizontalMotion and MoveSpeed_y leaves the body still even though MoveSpeed is
		// not cleared.
		HorizontalMotion = 0;
		MoveSpeed_y = 0;
		Time.timeScale = 0.3f;
	}

	/// <summary>
	/// Spends one stone from the five-slot pool; if all are active, nothing drops.
	/// </summary>
	void reinforce_stone_drop(){
		for (int j = 0; j < 5; j++) {
			if (!_effect_manager.GetChild (3).GetChild (0).GetChild (j).gameObject.activeSelf) {
				_effect_manager.GetChild (3).GetChild (0).GetChild (j).localPosition = transform.localPosition;
				_effect_manager.GetChild (3).GetChild (0).GetChild (j).gameObject.SetActive (true);
				break;
			}
		}
	}

	/// <summary>
	/// count is the drop slot, 0 or 1. The first free of three pickup objects gets that slot's kind
	/// and number before it is enabled.
	/// </summary>
	void item_dorp(int count){
		for (int i = 0; i < 3; i++) {
			if (!_effect_manager.GetChild (3).GetChild (2).GetChild (i).gameObject.activeSelf) {
				_effect_manager.GetChild (3).GetChild (2).GetChild (i).localPosition = transform.localPosition;
				_effect_manager.GetChild (3).GetChild (2).GetChild (i).gameObject.GetComponent<item_get> ().item_kind = item_kind[count];
				_effect_manager.GetChild (3).GetChild (2).GetChild (i).gameObject.GetComponent<item_get> ().item_num = item_num[count];
				_effect_manager.GetChild (3).GetChild (2).GetChild (i).gameObject.SetActive (true);
				break;
			}
		}
	}

	/// <summary>
	/// Public entry for outside code. It halts movement and plays attack_2_ing, replacing whatever
	/// animation was running.
	/// </summary>
	public void grab_ing(){
		MoveSpeed = 0;
		skeletonAnimation.AnimationState.SetAnimation(0, "attack_2_ing", false);
	}

	/// <summary>
	/// Public entry; the animation's appear_end event starts the first attack_tum and sets
	/// timeScale to 1.1.
	/// </summary>
	public void appear(){
		skeletonAnimation.AnimationState.SetAnimation(0, "appear", false);
	}



}
