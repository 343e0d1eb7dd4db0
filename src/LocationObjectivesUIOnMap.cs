/*
 * Switches the map's objectives popup between its objectives panel and its need-more-stars panel,
 * replaying the appear animation each time. After either setter runs, only one of the two panels
 * is active, and CloseObjectives plays the close animation.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LocationObjectivesUIOnMap : MonoBehaviour
{
    [SerializeField] private Sprite _starOn;
    [SerializeField] private Sprite _starOff;
    [SerializeField] private Image[] _stars;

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
        _objectivesUI.SetActive(false);
        _needMoreStarsUI.SetActive(true);
        // Layer 0 at normalized time 0 restarts the clip even if it is already playing, so each
        // call animates from the beginning.
        _UIAnimator.Play("ObjectivesUIAppear", 0, 0);
    }

    public void SetObjectives(LocationInfo locationInfo)
    {
        _objectivesUI.SetActive(true);
        _needMoreStarsUI.SetActive(false);
        _UIAnimator.Play("ObjectivesUIAppear", 0, 0);
    }

    public void CloseObjectives()
    {
        _UIAnimator.Play("ObjectivesUIClose", 0, 0);
    }
}
