/*
 * Keeps the player's direction, state and attack fields on one component reached through Instance,
 * which creates a new PlayerState object when none is assigned yet.
 */
using UnityEngine;

public class PlayerState : MonoBehaviour
{
    // 싱글톤 인스턴스
    private static PlayerState _instance;
    
    public Horizontal Horizontal;
    public Vertical Vertical;
    public DirectionFacing DirectionFacing;
    public State State;
    public Attack_reserve Attack_reserve;

    public static PlayerState Instance
    {
        get
        {
            // 인스턴스가 없으면 생성
            if (_instance == null)
            {
                // Nothing else in this class sets _instance, so this created object is what
                // Instance returns from then on.
                _instance = new GameObject("PlayerState").AddComponent<PlayerState>();
            }
            return _instance;
        }
    }
}
