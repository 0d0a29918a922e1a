/*
 * Turns each frame's touches into player and UI actions. Every touch is mapped to world space,
 * tested against the masked 2D colliders at that point, and dispatched on the hit object's name.
 * Each touch then passes three stages in order: button feedback and direction reservation that run
 * in any player state, actions chosen by PlayerState.Instance.State, and state-independent buttons
 * and NPC talks. The player is driven through the PlayerController on _Dorothy. outside_bool
 * carries a cancel from one touch to later ones, and start_x and start_y carry the Guard press
 * position from Began to Moved.
 */
using System.Collections;
using UnityEngine;

public class Touch_manager : MonoBehaviour
{
    /// <summary>
    /// Only colliders on these layers can be hit; a touch over anything else is skipped for the
    /// rest of the loop body.
    /// </summary>
    public LayerMask touchInputMask;

    /// <summary>
    /// Its localPosition is subtracted from the world touch point, giving camera-relative positions
    /// that are compared with button localPositions throughout Update.
    /// </summary>
    public Transform _Maincamera;
    /// <summary>
    /// Start replaces this with the object found by the name Dorothy, so any value set in the
    /// inspector is overwritten before the first Update.
    /// </summary>
    public GameObject _Dorothy;
    public Transform _Way;
    public GameObject _Dorothy_state;

    public GameObject _finger, _text_reader, _talk_balloon;

    /// <summary>
    /// Reassigned for each touch that hits something, so it only ever describes the touch being
    /// handled.
    /// </summary>
    private GameObject target;
    /// <summary>
    /// Holds the touch being handled. After Update it keeps the last touch of the frame, and that
    /// is the touch attack reads.
    /// </summary>
    private Touch tempTouchs;

    private Vector2 touchedPos;

    /// <summary>
    /// Set when a Way_cancel touch stops the player in Idle or jump. The next Moved touch on
    /// Way_Controller in those two states calls move again and clears it; tired never reads or sets
    /// it.
    /// </summary>
    private bool outside_bool;

    /// <summary>
    /// Camera-relative position of the latest joystick touch. Its x is compared with the
    /// controller's local x to choose a direction.
    /// </summary>
    private Vector2 joystick_start;
    private Vector2 _cameratrans;

    public GameObject _potion_num;

    public GameObject button_sound_manager;

    /// <summary>
    /// Camera-relative start of a swipe, written on Began and read on Ended, only inside attack.
    /// </summary>
    private Vector2 attack_start;

    /// <summary>
    /// The Guard button's local position plus its parent's local position, recorded when the press
    /// begins and measured against while the finger moves.
    /// </summary>
    private float start_x, start_y;
    /// <summary>
    /// outside_bool starts cleared, so the first Moved touch on the controller does not call move
    /// by itself.
    /// </summary>
    private void Start()
    {
        outside_bool = false;
        _Dorothy = GameObject.Find("Dorothy");
    }

    /// <summary>
    /// Touches are handled one by one in index order within the frame. A later touch can overwrite
    /// fields an earlier one set, such as HorizontalMotion, _cameratrans or joystick_start.
    /// </summary>
    private void Update()
    {

        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                tempTouchs = Input.GetTouch(i);
                // The cast to Vector2 drops z and keeps the world x and y under the finger.
                touchedPos = (Vector2)Camera.main.ScreenToWorldPoint(tempTouchs.position);
                // A zero direction and a zero distance make this a point test that returns the
                // collider under the touch, if any, on the masked layers.
                RaycastHit2D hit = Physics2D.Raycast(touchedPos, Vector2.zero, 0, touchInputMask);
                if (hit.collider == null)
                {
                    continue;
                }
                target = hit.collider.gameObject;

                #region 컨트롤
                if (target.name == "Way_Controller")
                {
                    // This block runs in every player state. While the finger is down it keeps
                    // move_bool set, stores reserve_Hor, and moves the knob (child 1) to ±0.6 on
                    // the touched side. For example, with the controller at local x −5, a touch at
                    // camera-relative x −4.2 gives reserve_Hor 1 and a knob at 0.6; a touch
                    // exactly at −5 counts as left.
                    if (tempTouchs.phase == TouchPhase.Began || tempTouchs.phase == TouchPhase.Moved || tempTouchs.phase == TouchPhase.Stationary)
                    {
                        _Dorothy.GetComponent<PlayerController>().move_bool = true;
                        _cameratrans = _Maincamera.localPosition;
                        joystick_start = touchedPos - _cameratrans;
                        if (joystick_start.x > target.transform.localPosition.x)
                        {
                            _Dorothy.GetComponent<PlayerController>().reserve_Hor = 1;
                            target.transform.GetChild(1).localPosition = new Vector3(0.6f, 0, 0);
                        }
                        else
                        {
                            _Dorothy.GetComponent<PlayerController>().reserve_Hor = -1;
                            target.transform.GetChild(1).localPosition = new Vector3(-0.6f, 0, 0);
                        }
                    }
                    else if (tempTouchs.phase == TouchPhase.Ended)
                    {
                        // Only Ended recentres the knob; the state switch below decides whether
                        // the player also stops.
                        target.transform.GetChild(1).localPosition = new Vector3(0, 0, 0);
                    }
                }
                // A touch on the cancel area recentres its parent's child at index 1 in every
                // state for Began, Moved and Ended; Stationary is not included.
                if (target.name == "Way_cancel")
                {
                    if (tempTouchs.phase == TouchPhase.Began || tempTouchs.phase == TouchPhase.Moved || tempTouchs.phase == TouchPhase.Ended)
                    {
                        target.transform.parent.GetChild(1).localPosition = new Vector3(0, 0, 0);
                    }
                }
                #endregion

                #region 버튼
                    // Guard feedback runs before and regardless of the state switch, so lifting
                    // the finger always releases the button and calls guard_end, whatever the
                    // state.
                    if (target.name == "Guard")
                {
                    switch(tempTouchs.phase)
                    {
                        case TouchPhase.Began:
                            target.gameObject.GetComponent<buttonmove>().Button_Down();
                            // Recorded only on Began. A Moved touch without a Began on this button
                            // measures against the previous Guard press.
                            start_x = target.transform.localPosition.x + target.transform.parent.localPosition.x;
                            start_y = target.transform.localPosition.y + target.transform.parent.localPosition.y;
                            break;
                        case TouchPhase.Ended:
                            target.gameObject.GetComponent<buttonmove>().Button_Up();
                            _Dorothy.GetComponent<PlayerController>().guard_end();
                            break;
                        // The camera offset is read again each Moved frame, so the distance uses
                        // the camera's current position.
                        case TouchPhase.Moved:
                            _cameratrans = _Maincamera.localPosition;
                            Vector2 touchPos = touchedPos - _cameratrans;
                            float x = touchPos.x - start_x;
                            float y = touchPos.y - start_y;
                            // This is the distance from the press point to the current
                            // camera-relative touch. For example, a press at (3, −2) with the
                            // finger at (3.4, −2.4) gives n ≈ 0.57, which is over 0.5, so the
                            // guard ends. A finger at (3.3, −2.3) gives n ≈ 0.42, so the guard
                            // holds.
                            float n = Mathf.Sqrt(Mathf.Pow(x, 2) + Mathf.Pow(y, 2));
                            if (Mathf.Abs(n) > 0.5f)
                            {
                                // Sliding this far off the press point counts as a release. Every
                                // further Moved frame past the threshold repeats Button_Up and
                                // guard_end.
                                target.gameObject.GetComponent<buttonmove>().Button_Up();
                                _Dorothy.GetComponent<PlayerController>().guard_end();
                            }
                            break;
                    }
                }
                else if (target.name == "Attack" || target.name == "Smash" || target.name == "Rolling" || target.name == "Jump")
                {
                    // These buttons only play their press animation here, on Began. The action
                    // itself is chosen by the state switch below, which can still reject it, for
                    // example when Sp is 1 or less.
                    if(tempTouchs.phase == TouchPhase.Began)
                    {
                        
                        target.gameObject.GetComponent<buttonmove>().StartCoroutine("Down_Up");
                    }
                }
                #endregion

                // Dispatches by player state. States without a case here, such as die, get no
                // action from this switch, but the feedback above and the buttons after it still
                // run.
                switch (PlayerState.Instance.State)
                {
                    // Idle allows walking, the three-step attack chain, the smash branch, jump,
                    // rolling and guard.
                    case State.Idle:
                        #region Way_Controller
                        switch (target.name)
                        {
                            case "Way_Controller":
                                // Began picks the direction from the side of the controller's
                                // local x the touch lies on, with equality counting as left, and
                                // then starts moving.
                                if (tempTouchs.phase == TouchPhase.Began)
                                {
                                    _cameratrans = _Maincamera.localPosition;
                                    joystick_start = touchedPos - _cameratrans;
                                    if (joystick_start.x > target.transform.localPosition.x)
                                    {
                                        _Dorothy.GetComponent<PlayerController>().HorizontalMotion = 1;
                                    }
                                    else
                                    {
                                        _Dorothy.GetComponent<PlayerController>().HorizontalMotion = -1;
                                    }
                                    // move is called only on Began, and on Moved after a cancel;
                                    // otherwise Moved and Stationary only update the direction.
                                    _Dorothy.GetComponent<PlayerController>().move();
                                }
                                else if (tempTouchs.phase == TouchPhase.Ended)
                                {
                                    // Ended zeroes the direction and stops the player; move_bool
                                    // itself is cleared after the switch.
                                    _Dorothy.GetComponent<PlayerController>().HorizontalMotion = 0;
                                    _Dorothy.GetComponent<PlayerController>().stop();
                                }
                                else if (tempTouchs.phase == TouchPhase.Moved)
                                {
                                    _cameratrans = _Maincamera.localPosition;
                                    joystick_start = touchedPos - _cameratrans;
                                    // Restarts movement once the finger slides back onto the
                                    // controller after Way_cancel stopped it.
                                    if(outside_bool)
                                    {
                                        _Dorothy.GetComponent<PlayerController>().move();
                                        outside_bool = false;
                                    }
                                    // Re-evaluates the direction each frame. A tie with the
                                    // controller's x keeps the current direction: 1 stays 1, −1
                                    // stays −1, and 0 becomes −1. For example, with
                                    // HorizontalMotion at 1, a touch 0.1 left of the controller
                                    // switches it to −1.
                                    if (_Dorothy.GetComponent<PlayerController>().HorizontalMotion == 1)
                                    {
                                        if (joystick_start.x < target.transform.localPosition.x)
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = -1;
                                        }
                                        else
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = 1;
                                        }
                                    }
                                    else
                                    {
                                        if (joystick_start.x > target.transform.localPosition.x)
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = 1;
                                        }
                                        else
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = -1;
                                        }
                                    }
                                    _Dorothy.GetComponent<PlayerController>().move_bool = true;
                                }
                                else if (tempTouchs.phase == TouchPhase.Stationary)
                                {
                                    // Stationary repeats the Moved direction check without the
                                    // outside_bool restart, so a cancelled walk only resumes when
                                    // the finger moves.
                                    _cameratrans = _Maincamera.localPosition;
                                    joystick_start = touchedPos - _cameratrans;
                                    if (_Dorothy.GetComponent<PlayerController>().HorizontalMotion == 1)
                                    {
                                        if (joystick_start.x < target.transform.localPosition.x)
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = -1;
                                        }
                                        else
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = 1;
                                        }
                                    }
                                    else
                                    {
                                        if (joystick_start.x > target.transform.localPosition.x)
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = 1;
                                        }
                                        else
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = -1;
                                        }
                                    }
                                    _Dorothy.GetComponent<PlayerController>().move_bool = true;
                                }
                                break;

                            case "Way_cancel":
                                // Stops the player when a touch lands on, slides over or lifts
                                // from the cancel area. outside_bool lets the next Moved touch on
                                // the controller restart movement.
                                if (tempTouchs.phase == TouchPhase.Began || tempTouchs.phase == TouchPhase.Moved || tempTouchs.phase == TouchPhase.Ended)
                                {
                                    _Dorothy.GetComponent<PlayerController>().HorizontalMotion = 0;
                                    _Dorothy.GetComponent<PlayerController>().stop();
                                    outside_bool = true;
                                }
                            break;
                        #endregion
                            case "Attack":
                                // Attacks need Sp above 1. With no reservation, this freezes
                                // MoveSpeed and starts attack 0. While the reserve is wait, it
                                // chains to last_attack + 1, up to 2. For example, last_attack 1
                                // gives attack(2), and last_attack 2 gives nothing.
                                if (_Dorothy.GetComponent<PlayerController>().Sp > 1)
                                {
                                    if (tempTouchs.phase == TouchPhase.Began)
                                    {
                                        if(PlayerState.Instance.Attack_reserve == Attack_reserve.none)
                                        {
                                            _Dorothy.GetComponent<PlayerController>().MoveSpeed = 0f;
                                            _Dorothy.GetComponent<PlayerController>().attack(0);
                                        }
                                        else if(PlayerState.Instance.Attack_reserve == Attack_reserve.wait && _Dorothy.GetComponent<PlayerController>().last_attack + 1 <= 2)
                                        {
                                            _Dorothy.GetComponent<PlayerController>().attack(_Dorothy.GetComponent<PlayerController>().last_attack + 1);
                                        }
                                    }
                                    else if (tempTouchs.phase == TouchPhase.Ended)
                                    {
                                    }
                                }
                            break;
                            case "Smash":
                                if (_Dorothy.GetComponent<PlayerController>().Sp > 1)
                                {
                                    if (tempTouchs.phase == TouchPhase.Began)
                                    {
                                        
                                        // Smash only chains from a wait reservation and maps
                                        // last_attack 0–2 to attack 3–5; with no reservation it
                                        // does nothing. For example, last_attack 0 gives
                                        // attack(3), and last_attack 3 is rejected.
                                        if (PlayerState.Instance.Attack_reserve == Attack_reserve.wait && _Dorothy.GetComponent<PlayerController>().last_attack + 3 <= 5)
                                        {
                                            _Dorothy.GetComponent<PlayerController>().attack(_Dorothy.GetComponent<PlayerController>().last_attack + 3);
                                        }
                                    }
                                    else if (tempTouchs.phase == TouchPhase.Ended)
                                    {
                                    }
                                }
                                break;

                            case "Jump":
                                if (tempTouchs.phase == TouchPhase.Began)
                                {
                                    // In Idle, a jump needs Sp above 1 and only sets the
                                    // JumpActivated flag on the player.
                                    if (_Dorothy.GetComponent<PlayerController>().Sp > 1)
                                    {
                                         _Dorothy.GetComponent<PlayerController>().JumpActivated = true;
                                    }
                                }
                                else if (tempTouchs.phase == TouchPhase.Ended)
                                {
                                }
                                break;

                            case "Rolling":
                                // Rolling and guard, like jump, need Sp above 1 and act only on
                                // Began; Ended does nothing for either.
                                if (tempTouchs.phase == TouchPhase.Began)
                                {
                                    if (_Dorothy.GetComponent<PlayerController>().Sp > 1)
                                    {
                                        _Dorothy.GetComponent<PlayerController>().rolling();
                                    }
                                }
                                else if (tempTouchs.phase == TouchPhase.Ended)
                                {
                                }
                                break;

                            case "Guard":
                                if (tempTouchs.phase == TouchPhase.Began)
                                {
                                    if (_Dorothy.GetComponent<PlayerController>().Sp > 1)
                                    {
                                        _Dorothy.GetComponent<PlayerController>().guard();
                                    }
                                }
                                else if (tempTouchs.phase == TouchPhase.Ended)
                                {
                                }
                                break;
                        }
                        break;

                    // In the air the controller steers as in Idle, but Attack becomes jump_attack,
                    // and rolling, guard and smash have no case.
                    case State.jump:
                        switch (target.name)
                        {
                            case "Way_Controller":
                                if (tempTouchs.phase == TouchPhase.Began)
                                {
                                    _cameratrans = _Maincamera.localPosition;
                                    joystick_start = touchedPos - _cameratrans;
                                    if (joystick_start.x > target.transform.localPosition.x)
                                    {
                                        _Dorothy.GetComponent<PlayerController>().HorizontalMotion = 1;
                                    }
                                    else
                                    {
                                        _Dorothy.GetComponent<PlayerController>().HorizontalMotion = -1;
                                    }
                                    _Dorothy.GetComponent<PlayerController>().move();
                                }
                                else if (tempTouchs.phase == TouchPhase.Ended)
                                {
                                    _Dorothy.GetComponent<PlayerController>().HorizontalMotion = 0;
                                    _Dorothy.GetComponent<PlayerController>().stop();
                                }
                                else if (tempTouchs.phase == TouchPhase.Moved)
                                {
                                    // The direction logic matches Idle. move_bool is not set in
                                    // this branch, but the control region above already sets it
                                    // for Moved and Stationary in every state.
                                    _cameratrans = _Maincamera.localPosition;
                                    joystick_start = touchedPos - _cameratrans;
                                    if(outside_bool)
                                    {
                                        _Dorothy.GetComponent<PlayerController>().move();
                                        outside_bool = false;
                                    }
                                    if (_Dorothy.GetComponent<PlayerController>().HorizontalMotion == 1)
                                    {
                                        if (joystick_start.x < target.transform.localPosition.x)
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = -1;
                                        }
                                        else
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = 1;
                                        }
                                    }
                                    else
                                    {
                                        if (joystick_start.x > target.transform.localPosition.x)
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = 1;
                                        }
                                        else
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = -1;
                                        }
                                    }
                                }
                                else if (tempTouchs.phase == TouchPhase.Stationary)
                                {
                                    _cameratrans = _Maincamera.localPosition;
                                    joystick_start = touchedPos - _cameratrans;
                                    if (_Dorothy.GetComponent<PlayerController>().HorizontalMotion == 1)
                                    {
                                        if (joystick_start.x < target.transform.localPosition.x)
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = -1;
                                        }
                                        else
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = 1;
                                        }
                                    }
                                    else
                                    {
                                        if (joystick_start.x > target.transform.localPosition.x)
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = 1;
                                        }
                                        else
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = -1;
                                        }
                                    }
                                }
                                break;

                            // This is the same cancel as in Idle, so outside_bool also restarts a
                            // walk that was cancelled mid-jump.
                            case "Way_cancel":
                                if (tempTouchs.phase == TouchPhase.Began || tempTouchs.phase == TouchPhase.Moved || tempTouchs.phase == TouchPhase.Ended)
                                {
                                    _Dorothy.GetComponent<PlayerController>().HorizontalMotion = 0;
                                    _Dorothy.GetComponent<PlayerController>().stop();
                                    outside_bool = true;
                                }
                                break;
                            // jump_attack needs Sp above 1 and fires only on Began.
                            case "Attack":
                                if (tempTouchs.phase == TouchPhase.Began)
                                {
                                    if (_Dorothy.GetComponent<PlayerController>().Sp > 1)
                                    {
                                        _Dorothy.GetComponent<PlayerController>().jump_attack();
                                    }
                                }
                                else if (tempTouchs.phase == TouchPhase.Ended)
                                {
                                }
                                break;
                            // Unlike Idle, pressing Jump in this state sets JumpActivated without
                            // checking Sp.
                            case "Jump":
                                if (tempTouchs.phase == TouchPhase.Began)
                                {
                                    _Dorothy.GetComponent<PlayerController>().JumpActivated = true;
                                }
                                else if (tempTouchs.phase == TouchPhase.Ended)
                                {
                                }
                                break;
                        }
                        break;

                    // While guarding, only the Guard release is handled here. It runs after the
                    // Guard region above, which has already called guard_end for the same Ended
                    // touch.
                    case State.guard:
                        switch (target.name)
                        {
                            case "Guard":
                                if (tempTouchs.phase == TouchPhase.Ended)
                                {
                                    _Dorothy.GetComponent<PlayerController>().guard_end();
                                }
                                break;
                        }
                        break;

                    // During an attack, Attack and Smash taps go to touch_attack, with true for
                    // Attack and false for Smash, and with no Sp check. The joystick only moves
                    // the knob and reserve_Hor in this state.
                    case State.attack:
                        switch (target.name)
                        {
                            case "Attack":
                                if (tempTouchs.phase == TouchPhase.Began)
                                {
                                    _Dorothy.GetComponent<PlayerController>().touch_attack(true);
                                    
                                }
                                else if (tempTouchs.phase == TouchPhase.Ended)
                                {
                                }
                                break;
                            case "Smash":
                                if (tempTouchs.phase == TouchPhase.Began)
                                {
                                    _Dorothy.GetComponent<PlayerController>().touch_attack(false);
                                }
                                else if (tempTouchs.phase == TouchPhase.Ended)
                                {
                                }
                                break;
                        }
                        break;
                    // Tired allows walking only. Moved does not check outside_bool, and there is
                    // no Way_cancel case, so a touch on the cancel area just recentres the knob
                    // without stopping the player.
                    case State.tired:
                        switch (target.name)
                        {
                            case "Way_Controller":
                                if (tempTouchs.phase == TouchPhase.Began)
                                {
                                    _cameratrans = _Maincamera.localPosition;
                                    joystick_start = touchedPos - _cameratrans;
                                    if (joystick_start.x > target.transform.localPosition.x)
                                    {
                                        _Dorothy.GetComponent<PlayerController>().HorizontalMotion = 1;
                                    }
                                    else
                                    {
                                        _Dorothy.GetComponent<PlayerController>().HorizontalMotion = -1;
                                    }
                                    _Dorothy.GetComponent<PlayerController>().move();
                                }
                                else if (tempTouchs.phase == TouchPhase.Ended)
                                {
                                    _Dorothy.GetComponent<PlayerController>().HorizontalMotion = 0;
                                    _Dorothy.GetComponent<PlayerController>().stop();
                                }
                                else if (tempTouchs.phase == TouchPhase.Moved)
                                {
                                    _cameratrans = _Maincamera.localPosition;
                                    joystick_start = touchedPos - _cameratrans;
                                    if (_Dorothy.GetComponent<PlayerController>().HorizontalMotion == 1)
                                    {
                                        if (joystick_start.x < target.transform.localPosition.x)
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = -1;
                                        }
                                        else
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = 1;
                                        }
                                    }
                                    else
                                    {
                                        if (joystick_start.x > target.transform.localPosition.x)
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = 1;
                                        }
                                        else
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = -1;
                                        }
                                    }
                                    _Dorothy.GetComponent<PlayerController>().move_bool = true;
                                }
                                else if (tempTouchs.phase == TouchPhase.Stationary)
                                {
                                    _cameratrans = _Maincamera.localPosition;
                                    joystick_start = touchedPos - _cameratrans;
                                    if (_Dorothy.GetComponent<PlayerController>().HorizontalMotion == 1)
                                    {
                                        if (joystick_start.x < target.transform.localPosition.x)
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = -1;
                                        }
                                        else
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = 1;
                                        }
                                    }
                                    else
                                    {
                                        if (joystick_start.x > target.transform.localPosition.x)
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = 1;
                                        }
                                        else
                                        {
                                            _Dorothy.GetComponent<PlayerController>().HorizontalMotion = -1;
                                        }
                                    }
                                    _Dorothy.GetComponent<PlayerController>().move_bool = true;
                                }
                                break;
                        }
                        break;
                }
                #region upper
                // Ended is the only phase that clears move_bool; the control region sets it for
                // Began, Moved and Stationary. The switch below clears it again for the same
                // touch.
                if (target.name == "Way_Controller" && tempTouchs.phase == TouchPhase.Ended)
                {
                        _Dorothy.GetComponent<PlayerController>().move_bool = false;
                }
                // Buttons and NPCs from here on act in every player state, after the state switch
                // has run for the same touch.
                switch (target.name)
                {
                    case "Way_Controller":
                        if (tempTouchs.phase == TouchPhase.Ended)
                        {
                            _Dorothy.GetComponent<PlayerController>().move_bool = false;
                        }
                        break;
                    case "potion":
                        if (tempTouchs.phase == TouchPhase.Began)
                        {
                            // While tutorial is 0, a potion tap also moves the state panel, hides
                            // the finger and resets the text reader, even when no potion is left.
                            if (GlobalMember.Global.dorothyData.tutorial == 0)
                            {
                                _Dorothy_state.transform.localPosition = new Vector3(-3.7f, 3f, 9f);
                                _finger.SetActive(false);
                                _text_reader.GetComponent<text_reader>().text_init();
                            }
                            // A potion is used only while the player is not dead and the stock is
                            // above 0. The sound, the player's potion call and the stock decrement
                            // happen together on Began.
                            if (PlayerState.Instance.State != State.die && _potion_num.GetComponent<potion_num>().p_num > 0)
                            {
                                button_sound_manager.GetComponent<button_sound_manager>().sound_play(3);
                                _Dorothy.GetComponent<PlayerController>().potion();
                                _potion_num.GetComponent<potion_num>().potion_use();
                            }
                        } 
                        break;
                    
                    case "pause":
                        if (tempTouchs.phase == TouchPhase.Began)
                        {
                            // Each button writes its own balloon_num: 3 for pause, 5 for the
                            // minimap and 1 for NPC talks.
                            GlobalMember.Global.balloon_num = 3;
                            // timeScale 0 stops scaled time, but Update keeps running, so touches
                            // are still read while paused.
                            Time.timeScale = 0;
                        }
                        else if (tempTouchs.phase == TouchPhase.Ended)
                        {
                        }
                        break;
                    
                    case "MiniMap":
                        if (tempTouchs.phase == TouchPhase.Began)
                        {
                            GlobalMember.Global.balloon_num = 5;
                        }
                        else if (tempTouchs.phase == TouchPhase.Ended)
                        {
                        }
                        break;

                    case "witch":
                        // The NPC cases run on every touch phase while npc_col reports touch_bool,
                        // so a held finger repeats the talk setup and stop each frame. Each NPC
                        // passes the same number to npc_num and talkselect: witch 4, smith 3,
                        // trainer 2, chief 1, mayor 5, trainer_e 6, soilder 7, smith_e 8 and
                        // hidden_store 11.
                        if (target.GetComponent<npc_col>().touch_bool)
                        {
                            GlobalMember.Global.balloon_num = 1;
                            GlobalMember.Global.npc_num = 4;
                            _talk_balloon.GetComponent<talk_balloon>().talkselect(4);
                            _Dorothy.GetComponent<PlayerController>().stop();
                        }
                        break;

                    case "smith":
                        if (target.GetComponent<npc_col>().touch_bool)
                        {
                            GlobalMember.Global.balloon_num = 1;
                            GlobalMember.Global.npc_num = 3;
                            _talk_balloon.GetComponent<talk_balloon>().talkselect(3);
                            _Dorothy.GetComponent<PlayerController>().stop();
                        }
                        break;

                    case "trainer":
                        if (target.GetComponent<npc_col>().touch_bool)
                        {
                            GlobalMember.Global.balloon_num = 1;
                            GlobalMember.Global.npc_num = 2;
                            _talk_balloon.GetComponent<talk_balloon>().talkselect(2);
                            _Dorothy.GetComponent<PlayerController>().stop();
                        }
                        break;

                    case "chief":
                        if (target.GetComponent<npc_col>().touch_bool)
                        {
                            GlobalMember.Global.balloon_num = 1;
                            GlobalMember.Global.npc_num = 1;
                            _talk_balloon.GetComponent<talk_balloon>().talkselect(1);
                            _Dorothy.GetComponent<PlayerController>().stop();
                        }
                        break;

                    case "mayor":
                        if (target.GetComponent<npc_col>().touch_bool)
                        {
                            GlobalMember.Global.balloon_num = 1;
                            GlobalMember.Global.npc_num = 5;
                            // The epic talk replaces the normal one only when epic_talk_num is 4
                            // and epic_talk_bool is set; npc_num stays 5 either way.
                            if(GlobalMember.Global.dorothyData.epic_talk_num == 4 && GlobalMember.Global.dorothyData.epic_talk_bool)
                            {
                                _talk_balloon.GetComponent<talk_balloon>().talk_epic(5);
                                // Started by name, so go runs from the coroutine after talk_epic
                                // rather than inside this Update call.
                                StartCoroutine("text_tum");
                            }
                            else
                            { 
                            _talk_balloon.GetComponent<talk_balloon>().talkselect(5);
                            }
                            _Dorothy.GetComponent<PlayerController>().stop();
                        }
                        break;

                    case "trainer_e":
                        if (target.GetComponent<npc_col>().touch_bool)
                        {
                            GlobalMember.Global.balloon_num = 1;
                            GlobalMember.Global.npc_num = 6;
                            _talk_balloon.GetComponent<talk_balloon>().talkselect(6);
                            _Dorothy.GetComponent<PlayerController>().stop();
                        }
                        break;

                    case "soilder":
                        if (target.GetComponent<npc_col>().touch_bool)
                        {
                            GlobalMember.Global.balloon_num = 1;
                            GlobalMember.Global.npc_num = 7;
                            _talk_balloon.GetComponent<talk_balloon>().talkselect(7);
                            _Dorothy.GetComponent<PlayerController>().stop();
                        }
                        break;

                    case "smith_e":
                        if (target.GetComponent<npc_col>().touch_bool)
                        {
                            GlobalMember.Global.balloon_num = 1;
                            GlobalMember.Global.npc_num = 8;
                            _talk_balloon.GetComponent<talk_balloon>().talkselect(8);
                            _Dorothy.GetComponent<PlayerController>().stop();
                        }
                        break;

                    case "hidden_store":
                        if (target.GetComponent<npc_col>().touch_bool)
                        {
                            GlobalMember.Global.balloon_num = 1;
                            GlobalMember.Global.npc_num = 11;
                            _talk_balloon.GetComponent<talk_balloon>().talkselect(11);
                            _Dorothy.GetComponent<PlayerController>().stop();
                        }
                        break;
                    case "equip":
                            // Called for every phase of a touch on the item, not only for Began.
                            target.GetComponent<item_equip>().touch();
                    break;
                }
                #endregion 
                
            }
        }
    }

    /// <summary>
    /// The coroutine yields before calling go, so the text reader starts only after the call that
    /// set up the epic talk has returned.
    /// </summary>
    public IEnumerator text_tum()
    {
        yield return YieldInstructionCache.WaitForSeconds(0.001f);
        _text_reader.GetComponent<text_reader>().go();
    }

    /// <summary>
    /// Sorts a swipe, on release, into a smash or a normal attack reservation. It uses the last
    /// touch from Update and the camera offset last stored in _cameratrans. It acts only with Sp
    /// above 1, a wait reservation and smash_timingbool set.
    /// </summary>
    private void attack()
    {
        if(_Dorothy.GetComponent<PlayerController>().Sp > 1 && PlayerState.Instance.Attack_reserve == Attack_reserve.wait && _Dorothy.GetComponent<PlayerController>().smash_timingbool)
        {
            if(tempTouchs.phase == TouchPhase.Began)
            {
                // The start is taken relative to whatever camera offset _cameratrans holds at that
                // moment.
                attack_start = touchedPos - _cameratrans;
            }

            else if(tempTouchs.phase == TouchPhase.Ended)
            {
                // Only rightward travel over 0.25 units counts as a smash swipe. For example, a
                // start at 1.0 and a release at 1.3 give 0.3, which reserves a smash if
                // last_attack is below 3. A release at 1.1, or any leftward swipe, reserves a
                // normal attack only if last_attack is below 2.
                if(touchedPos.x - _cameratrans.x - attack_start.x > 0.25f)
                {
                    if (_Dorothy.GetComponent<PlayerController>().last_attack < 3)
                    {
                        PlayerState.Instance.Attack_reserve = Attack_reserve.smash;
                        // Both reservations also freeze MoveSpeed at 0; a swipe that fails its
                        // last_attack check changes nothing.
                        _Dorothy.GetComponent<PlayerController>().MoveSpeed = 0f;
                    }
                }
                else
                {
                    if (_Dorothy.GetComponent<PlayerController>().last_attack < 2)
                    {
                        PlayerState.Instance.Attack_reserve = Attack_reserve.attack;
                        _Dorothy.GetComponent<PlayerController>().MoveSpeed = 0f;
                    }
                }
          
            }
        }
    }
}
