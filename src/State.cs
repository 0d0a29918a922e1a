/// <summary>
/// The player's action state; touch_manager reads it to route the controls.
/// </summary>
public enum State
{
    Idle,
    jump,
    guard,
    attack,
    tired,
    die,
    rolling,
    hurt,
    grab
}
