/// <summary>
/// The hot panel inventory; Instance points at it once Awake has run.
/// </summary>
public class InventoryHotPanel : Inventory
{
    public static InventoryHotPanel Instance;

    void Awake()
    {
        Instance = this;
    }
}
