/// <summary>
/// Consumables of a save slot: the potion's alchemy level and the stone counts.
/// </summary>
[System.Serializable]
public class ItemData
{
    public int potion;
    public int reinforce_stone;
    public int revival_stone;
}
