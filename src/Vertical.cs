/// <summary>
/// Vertical input of the player.
/// </summary>
public enum Vertical
{
    none,
    Up,
    Down
}
