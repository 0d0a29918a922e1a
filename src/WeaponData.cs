/// <summary>
/// Owned weapons of a save slot: -1 not owned, 0 owned, above 0 the reinforce level.
/// </summary>
[System.Serializable]
public class WeaponData
{
    public int Wood_Sword;
    public int Rapier;
    public int Iron_Sword;
    public int Katana;
    public int Dark_Sword;
    public int Lion_Sword;
    public int Shark_Teeth;
    public int Giant_GreatSword;
    public int Wyvern_Claw;
    public int Wanderer_Sword;
}
