/*
 * Makes the camera follow Dorothy, leading her by offset units in the direction she faces, with x
 * clamped between 0 and a map width read from the map's first child tag. When PlayerState.Instance
 * reports a change in facing, the camera enters the turn state. In that state it slides 0.08 units
 * per physics step toward the new lead position instead of jumping there, then returns to Idle.
 */
using UnityEngine;

public enum CameraState
{
    Idle,
    turn
}
public class Cameramove : MonoBehaviour
{
    public GameObject Dorothy;

    public CameraState CameraState;
    public GameObject _map;
    //플레이어와 카메라간의 간격
    public float followSpeed;
    public float offset;
    public float HorizontalMotion;
    public float oldHorizontalMotion;
    public Vector3 carmeraPosition;
    public Vector3 oldcarmeraPosition;
    public Vector3 turncarmera;

    /// <summary>
    /// These are the upper clamps. Tags 3x1, 4x1 and 5x1 give 25.6, 38.4 and 51.2, adding 12.8 per
    /// extra screen, while y is held at 0. Any other tag leaves both at 0, which pins the camera at
    /// the origin.
    /// </summary>
    private float Maxx, Maxy;
    private void Awake() {
        switch(_map.transform.GetChild(0).tag) {
            case "3x1":
                Maxx = 25.6f;
                Maxy = 0;
                break;
            case "4x1":
                Maxx = 38.4f;
                Maxy = 0;
                break;
            case "5x1":
                Maxx = 51.2f;
                Maxy = 0;
                break;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        offset = 1;
        followSpeed = 2;
        CameraState = global::CameraState.Idle;
        HorizontalMotion = 1;
        oldHorizontalMotion = 1;
    }

    //고정된 프레임레이트마다 호출되는 함수
    void FixedUpdate()
    {
        if(PlayerState.Instance.DirectionFacing == global::DirectionFacing.Right) {
            HorizontalMotion = 1;
            
        }
        else {
            HorizontalMotion = -1;
        }
        // A change from last step's facing records where the turn starts and switches to the turn
        // state.
        if(oldHorizontalMotion != HorizontalMotion) {
            cameraturn();
        }
        if(CameraState == global::CameraState.Idle) {
            // Example: Dorothy at x 10 with offset 1 gives 11 when facing right and 9 when facing
            // left; at x 0.5 facing left, the clamp gives 0.
            carmeraPosition.x = Mathf.Clamp((Dorothy.transform.localPosition.x + offset * HorizontalMotion), 0, Maxx);
            carmeraPosition.y = Mathf.Clamp(Dorothy.transform.localPosition.y, 0, Maxy);
            carmeraPosition.z = -10;
            transform.localPosition = carmeraPosition;
            
        }
        else {
            
            // The loop body runs at most once, and break is how the turn ends early.
            for(int a = 0; a < 1; a++) {
                // An x of exactly 0 or 12 ends the turn at once.
                if(transform.localPosition.x == 0 || transform.localPosition.x == 12) {
                    CameraState = global::CameraState.Idle;
                    break;
                }
                carmeraPosition.x = Mathf.Clamp((Dorothy.transform.localPosition.x + offset * HorizontalMotion), 0, Maxx);
                carmeraPosition.y = Mathf.Clamp(Dorothy.transform.localPosition.y, 0, Maxy);
                carmeraPosition.z = -10;
                turncarmera = transform.localPosition;
                // The turn also ends if the camera is behind the point where the turn began,
                // measured along the new facing.
                if(HorizontalMotion == 1) {
                    if(oldcarmeraPosition.x > turncarmera.x) {
                        CameraState = global::CameraState.Idle;
                        break;
                    }
                }
                else {
                    if(oldcarmeraPosition.x < turncarmera.x) {
                        CameraState = global::CameraState.Idle;
                        break;
                    }
                }
                // Example: turning right from x 9 toward a target of 11, the camera stops after 24
                // steps at 10.92, because it is then within 0.1 of the target.
                turncarmera.x = Mathf.Clamp(turncarmera.x + HorizontalMotion * 0.08f, 0, Maxx);
                turncarmera.y = carmeraPosition.y;
                transform.localPosition = turncarmera;
                if(System.Math.Abs(transform.localPosition.x - carmeraPosition.x) < 0.1f) {
                    CameraState = global::CameraState.Idle;
                    break;
                }

            }
        }
        
        // Saved after both branches so that the next step reacts only to a new change of facing.
        oldHorizontalMotion = HorizontalMotion;
    }
    /// <summary>
    /// Records the turn's starting position, which the turn branch uses to detect the camera
    /// falling behind.
    /// </summary>
    public void cameraturn() {
        oldcarmeraPosition = transform.localPosition;
        CameraState = global::CameraState.turn;
    }
}
