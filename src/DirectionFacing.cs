/// <summary>
/// Which way the player faces.
/// </summary>
public enum DirectionFacing
{
    Right,
    Left
}
