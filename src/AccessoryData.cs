/// <summary>
/// Owned accessories of a save slot: -1 not owned, 0 owned, above 0 the alchemy level.
/// </summary>
[System.Serializable]
public class AccessoryData
{
    public int Witchs_Soul;
    public int Sylphs_Gloves;
    public int Vampire_teeth;
    public int Bloodstained_Gauntlets;
    public int Orcs_serum;
    public int Soulful_bottle;
    public int Harpys_Feather;
    public int Trolls_Belt;
    public int Stone_of_vitality;
    public int Scarecrow_Brain;
    public int Steel_Heart;
    public int Lion_Brave;
}
