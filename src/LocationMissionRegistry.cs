using System.Linq;

/// <summary>
/// The map's zones and their locations, indexed by zone then location.
/// </summary>
public static class LocationMissionRegistry
{
    public static LocationInfo[][] LocationInfoList = new LocationInfo[][]
    {
        new LocationInfo[]
        {
            new LocationInfo("Train gold miners and soldiers, then attack", true),
            new LocationInfo("Destroy the enemy castle", false),
            new LocationInfo("Defend your castle from the vikings", false),
        },
        new LocationInfo[]
        {
            new LocationInfo("Beat the goblin army", false),
            new LocationInfo("Stop the giants before they reach your gate", false),
            new LocationInfo("Defeat the alien invasion", false),
        },
    };

    /// <summary>
    /// A zone stays locked until every location of the zone before it is completed.
    /// </summary>
    public static bool IsZoneLocked(int zoneIndex)
    {
        return zoneIndex > 0 && !LocationInfoList[zoneIndex - 1].All(location => location.IsCompleted);
    }

    public static bool GetIsLocationLocked(int zoneIndex, int locationIndex)
    {
        return IsZoneLocked(zoneIndex) || (locationIndex > 0 && !LocationInfoList[zoneIndex][locationIndex - 1].IsCompleted);
    }
}
