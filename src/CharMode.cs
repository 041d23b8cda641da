/// <summary>
/// Skin indices as the skin toggles write them (the same 0..6 as ECharMode).
/// </summary>
public enum CharMode
{
    CHAR_GIANT,
    CHAR_ZOMBIE,
    CHAR_GOLEM,
    CHAR_SANTA,
    CHAR_GANG,
    CHAR_ROBOT,
    CHAR_PANDA
}
