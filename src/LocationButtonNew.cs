/*
 * Map location button that hides itself while its location is locked and otherwise shows its star
 * group. A press is forwarded to the map controller unless the whole zone is locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocationButtonNew : MonoBehaviour
{
    [SerializeField] private MapScreenController _mapScreenController;
    [SerializeField] int _locationIndex;
    [SerializeField] int _zoneIndex;

    [SerializeField] private Image _squareImage;
    [SerializeField] private GameObject _lockImage;
    [SerializeField] private GameObject _stars;



    [SerializeField] private Sprite _starFull;
    [SerializeField] private Sprite _starEmpty;

    [SerializeField] private Image[] _missionStars;


    bool _isLocked = true;


    // Use this for initialization
    void Start()
    {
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

        SetLocationLocked(_isLocked);
    }

    public void OnPress()
    {
        // The zone lock is read at press time, not cached, so a zone unlocked after Start responds
        // at once.
        if (LocationMissionRegistry.IsZoneLocked(_zoneIndex)) 
        {
            return; 
        }

        _mapScreenController.OnPressLocationButton(_zoneIndex, _locationIndex);
    }

    public void SetLocationLocked(bool isLocked)
    {
        // Both are reset first, so the lock icon stays hidden and the stars appear only for an
        // unlocked location.
        _lockImage.SetActive(false);
        _stars.SetActive(false);

        if (isLocked)
        {            
            gameObject.SetActive(false);
        }
        else
        {
            _stars.SetActive(true);
        }
    }
}
