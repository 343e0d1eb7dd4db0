/*
 * Handles presses from both kinds of location button. Each path first records the choice in
 * GameModel through SelectLocation, then hands the location's info to the objectives UI of its
 * kind, so the UI sees the new selection.
 */
using UnityEngine;

public class MapScreenController : MonoBehaviour
{
    public static MapScreenController Instance;

    public Transform SelectCircle;

    [SerializeField] private LocationObjectivesUIOnMap _objectivesUI;
    [SerializeField] private LocationObjectivesUIOnMapNew _objectivesUINew;

    void Awake()
    {
        Instance = this;
    }

    public void OnPressLocationButton(int zoneIndex, int locationIndex)
    {
        SelectLocation(zoneIndex, locationIndex);
        _objectivesUI.SetObjectives(GameModel.LocationInfo);
    }

    public void OnPressLocationButtonNewUI(int zoneIndex, int locationIndex, Sprite image)
    {
        SelectLocation(zoneIndex, locationIndex);
        _objectivesUINew.SetObjectives(GameModel.LocationInfo, locationIndex, image);
    }

    private void SelectLocation(int zoneIndex, int locationIndex)
    {
        GameModel.CurrentLocationIndex = locationIndex;
        GameModel.LocationInfo = LocationMissionRegistry.LocationInfoList[zoneIndex][locationIndex];
        // Levels count the locations over all zones from 0.
        GameModel.Level = locationIndex;
        // With three locations in zone 0, zone 1 location 2 gives Level 2 + 3 = 5.
        for (int i = 0; i < zoneIndex; i++)
        {
            GameModel.Level += LocationMissionRegistry.LocationInfoList[i].Length;
        }
    }
}
