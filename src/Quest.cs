/// <summary>
/// One record quest: the record kind (also its Localization key), the target and the ruby reward.
/// </summary>
public class Quest
{
    public string attribute;
    public int amount;
    public int compensation;
}
