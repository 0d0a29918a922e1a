/// <summary>
/// Combo bookkeeping: wait is the window after a step, attack and smash are queued during a step.
/// </summary>
public enum Attack_reserve
{
    none,
    wait,
    attack,
    smash
}
