/*
 * Shows the player's attack and defence tactic buttons and marks whichever one matches
 * GameModel.PlayerTactic as selected. Selecting one plays the button sound, fires the matching
 * GameModel event and refreshes both buttons. The dark background follows the current location's
 * setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitActionsButtons : MonoBehaviour
{
    [SerializeField] private Color _colorSelected;
    [SerializeField] private Color _colorSelectable;

    [SerializeField] private Image _imageAttack;
    [SerializeField] private Image _imageDefense;

    [SerializeField] private Button _buttonAttack;
    [SerializeField] private Button _buttonDefnse;

    [SerializeField] private GameObject _circleAttack;
    [SerializeField] private GameObject _circleDefense;

    [SerializeField] private GameObject _showUnitActionsBackground;

    // Use this for initialization
    void Start ()
    {
        _showUnitActionsBackground.SetActive(GameModel.LocationInfo.ShowUnitActionsDarkBackground);
        UpdateButtons();
    }
    
    public void OnSelectAttack()
    {
        GameSounds.Instance.PlayButtonSound();
        GameModel.OnPlayerSelectAttackInvoke();
        // The buttons are refreshed after the event, so they show the tactic as it stands once the
        // handlers have run.
        UpdateButtons();
    }
    
    public void OnSelectDefense()
    {
        GameSounds.Instance.PlayButtonSound();
        GameModel.OnPlayerSelectDefenseInvoke();
        UpdateButtons();
    }

    public void UpdateButtons()
    {
        SetButton(GameModel.PlayerTactic == TacticTypes.Attack, _imageAttack, _buttonAttack, _circleAttack);
        SetButton(GameModel.PlayerTactic == TacticTypes.Defend, _imageDefense, _buttonDefnse, _circleDefense);
    }



    /// <summary>
    /// The selected button gets the selected colour, its circle and a disabled Button component, so
    /// it cannot be pressed again. The other button becomes pressable in the selectable colour.
    /// </summary>
    public void SetButton(bool isSelected, Image buttonImage, Button buttonButton, GameObject circleGO)
    {
        circleGO.SetActive(isSelected);

        if (isSelected)
        {
            buttonImage.color = _colorSelected;
            buttonButton.enabled = false;
        }
        else
        {
            buttonImage.color =_colorSelectable;
            buttonButton.enabled = true;
        }
    }
}
