/*
 * Switches the battle scene's UI panels and requests ads. Start publishes the static Instance,
 * requests a banner and an interstitial, and sets the level label. Each Set*UI method first hides
 * the game, battle and pause panels through DisableUI, then shows one panel; victory and defeat
 * also request an interstitial. Escape registers OnAdsResult as the ad callback and shows an exit
 * interstitial. When the ad reports back, OnAdsResult calls the Android player class's
 * onReturnButtonClicked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    [SerializeField] private GameObject _gameUI;
    [SerializeField] private Text _goldText;
    [SerializeField] private Text _levelText;
    [SerializeField] private GameObject _victoryUI;
    [SerializeField] private GameObject _youLostUI;

    [SerializeField] private GameObject _battleUI;

    [SerializeField] private GameObject _pauseUI;

    [SerializeField] private GameObject _blackLoadingOverlay;

    public static GameUI Instance;


    void Start()
    {

        Instance = this;

        MyAdsManager.Instance.ShowAdsWithID(eMyAdsTypes.BANNER, "bannerbattle");
        MyAdsManager.Instance.ShowAdsWithID(eMyAdsTypes.INTERSTITIAL, "intervalnewlevel");

        if (GameModel.Level < 22)
        {
            _levelText.text = "Level " + GameModel.Level;
            _levelText.text = "第" + GameModel.Level + "关";
        }
        else
        {
            // From level 22 onward the level label is left empty.
            _levelText.text = string.Empty;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("####################OnReturnButtonClicked");

            MyAdsManager.Instance.SetCallback(OnAdsResult);
            MyAdsManager.Instance.ShowAdsWithID(eMyAdsTypes.INTERSTITIAL, "intervalexitgame");

        }
    }

    public void SetBlackOverlay()
    {
        _blackLoadingOverlay.SetActive(true);
    }

    /// <summary>
    /// The victory and defeat panels are not touched here, so once shown they stay on.
    /// </summary>
    private void DisableUI()
    {
        _gameUI.SetActive(false);
        _battleUI.SetActive(false);
        _pauseUI.SetActive(false);
    }

    public void UpdateGold()
    {
        _goldText.isProcess = true;
        _goldText.text = GameModel.Gold.ToString();
        _goldText.isProcess = false;

    }

    public void SetBattleUI()
    {
        DisableUI();
        _gameUI.SetActive(false);
        _battleUI.SetActive(true);
    }

    public void SetVictoryUI()
    {
        MyAdsManager.Instance.ShowAdsWithID(eMyAdsTypes.INTERSTITIAL, "intervallevelclear");

        DisableUI();
        _victoryUI.SetActive(true);
    }
    public void SetYouLostUI()
    {

        MyAdsManager.Instance.ShowAdsWithID(eMyAdsTypes.INTERSTITIAL, "intervalfailshow");
        DisableUI();
        _youLostUI.SetActive(true);
    }

    public void SetPausedUI()
    {
        DisableUI();
        _pauseUI.SetActive(true);
    }

    /// <summary>
    /// Runs whatever the result value is; any exception from the Java call is caught and ignored.
    /// </summary>
    public void OnAdsResult(eMyAdsTypes adsType, bool result)
    {

        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jc.CallStatic("onReturnButtonClicked");
            }
        }
        catch (Exception)
        {
        }
    }

}
