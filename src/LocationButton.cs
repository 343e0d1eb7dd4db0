/*
 * Map button for one location, chosen by zone and location index, that hides itself while the
 * location is locked and shows a full star once the location is completed. A press passes the
 * indices and the sprite to the map controller and also stores the sprite for the battle scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocationButton : MonoBehaviour
{
    [SerializeField] private MapScreenController _mapScreenController;
    [SerializeField] int _locationIndex;
    [SerializeField] int _zoneIndex;

    [SerializeField] private Image _squareImage;
    [SerializeField] Sprite _imageMission;

    [SerializeField] private Sprite _starFull;
    [SerializeField] private Sprite _starEmpty;


    bool _isLocked = true;


    // Use this for initialization
    void Start()
    {
        // This overwrites the serialized value, so the mission sprite is whatever the square image
        // shows at start.
        _imageMission = _squareImage.sprite;
        _mapScreenController = MapScreenController.Instance;
        Init();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init()
    {
        _isLocked = LocationMissionRegistry.GetIsLocationLocked(_zoneIndex, _locationIndex);
        Debug.Log(gameObject.name + " Button Init _zoneIndex = " + _zoneIndex + ", _locationIndex = " + _locationIndex + " isLocked = " + _isLocked);
        SetLocationLocked(_isLocked);
    }

    public void OnPress()
    {
        if (LocationMissionRegistry.IsZoneLocked(_zoneIndex)) { return; }

        GameModel.OnPressMissionInvoke();
        // SetEnemyHouseGameImage reads this sprite later to draw the enemy house.
        GameModel.EnemyHouseSprite = _imageMission;
        MapScreenController.Instance.SelectCircle.position = transform.position;
        _mapScreenController.OnPressLocationButtonNewUI(_zoneIndex, _locationIndex, _imageMission);
    }

    public void SetLocationLocked(bool isLocked)
    {
        if (isLocked)
        {
            gameObject.SetActive(false);
        }
        else
        {
            if(LocationMissionRegistry.LocationInfoList[_zoneIndex][_locationIndex].IsCompleted)
            {
                _squareImage.sprite = _starFull;
            }
        }
    }
}
