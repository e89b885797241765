/// <summary>
/// The kinds of vehicle accessory; each value is the tag number of its menu button.
/// </summary>
public enum AccessoryType
{
    eMisc,
    eBeacons,
    eExhaust,
    eBullbar,
    eSunshade
}
