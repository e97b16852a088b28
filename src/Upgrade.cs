using System.Collections;

/// <summary>
/// One entry of an upgrade table (Upgrades): its price in tower points, the modifier values it
/// grants (null for a turret level, which grants none) and the texts of the upgrade panel.
/// </summary>
public class Upgrade
{
    public int price;
    public Hashtable modifer;
    public string icon;
    public string title;
    public string description;
    public string effect;

    public Upgrade(int price, Hashtable modifer, string icon, string title, string description, string effect)
    {
        this.price = price;
        this.modifer = modifer;
        this.icon = icon;
        this.title = title;
        this.description = description;
        this.effect = effect;
    }
}
