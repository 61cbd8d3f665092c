/// <summary>
/// The data every item type has: a display name.
/// </summary>
public class ItemStats
{
    public string itemName;
}
