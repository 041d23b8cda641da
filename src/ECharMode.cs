/// <summary>
/// Skin indices as the punch bonuses read them (the same 0..6 as CharMode).
/// </summary>
public enum ECharMode
{
    Baba,
    Macho,
    Quarterback,
    Ninja,
    Alien,
    Python,
    Pitcher
}
