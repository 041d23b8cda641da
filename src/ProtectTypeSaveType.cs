/// <summary>
/// The kind of value a ProtectTypeSave holds; Int is the default of the key-only constructor.
/// </summary>
public enum ProtectTypeSaveType
{
    Int,
    Float,
    String
}
