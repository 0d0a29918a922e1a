/// <summary>
/// Horizontal input of the player.
/// </summary>
public enum Horizontal
{
    none,
    Left,
    Right
}
