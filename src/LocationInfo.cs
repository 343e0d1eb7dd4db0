/// <summary>
/// Static data for one location on the map: its mission text, whether it is completed and whether
/// the level dims the screen behind the unit actions.
/// </summary>
public class LocationInfo
{
    public string MissionText;
    public bool IsCompleted;
    public bool ShowUnitActionsDarkBackground;

    public LocationInfo(string missionText, bool showUnitActionsDarkBackground)
    {
        MissionText = missionText;
        ShowUnitActionsDarkBackground = showUnitActionsDarkBackground;
    }
}
