/*
 * Fills the map's objectives popup with a location's mission text and an icon, then shows the
 * objectives panel in place of the need-more-stars panel. It replays the appear animation, and
 * CloseObjectives plays the close animation.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LocationObjectivesUIOnMapNew : MonoBehaviour
{
    [SerializeField] private Sprite _checkmarkOnSprite;
    [SerializeField] private Sprite _checkmarkOffSprite;
    [SerializeField] private Image _checkbox;
    [SerializeField] private Image _objectiveIcon;

    [SerializeField] private TextMeshProUGUI _objectivesText;

    [SerializeField] private Animator _UIAnimator;

    [SerializeField] private GameObject _objectivesUI;
    [SerializeField] private GameObject _needMoreStarsUI;
    [SerializeField] private TextMeshProUGUI _needMoreStarsText;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetNeedMoreStars(LocationInfo locationInfo, int activeZone)
    {

    }

    public void SetObjectives(LocationInfo locationInfo, int index, Sprite image)
    {
        _objectivesUI.SetActive(true);
        _needMoreStarsUI.SetActive(false);
        _objectivesText.text = locationInfo.MissionText;

        Debug.Log(locationInfo.MissionText.Length);
        // Longer text gets a smaller font: a 31-character mission text is set at 48 and a
        // 30-character one at 57. MissionText must not be null, because its Length is read.
        if (locationInfo.MissionText.Length > 30)
        {
            _objectivesText.fontSize = 48;
        }
        else
        {
            _objectivesText.fontSize = 57;
        }
        

        _objectiveIcon.sprite = image;

        // This plays after the content is set, so the popup animates in already showing its new
        // text and icon.
        _UIAnimator.Play("ObjectivesUIAppear", 0, 0);
    }

    public void CloseObjectives()
    {
        _UIAnimator.Play("ObjectivesUIClose", 0, 0);
    }
}
