/// <summary>
/// Owned clothes of a save slot: -1 not owned, 0 owned, above 0 the reinforce level.
/// </summary>
[System.Serializable]
public class ClothesData
{
    public int Apron;
    public int Suit;
    public int Hanbok;
    public int Xipao;
    public int One_piece;
    public int Leather_armor;
    public int Uniform;
    public int Warrior_armor;
    public int Wanderer_clothes;
    public int Plate_armor;
    public int Cristal_armor;
    public int Blue_knight;
}
