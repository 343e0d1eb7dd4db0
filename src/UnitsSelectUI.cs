/*
 * Sets up the unit selection buttons at Start. Each button whose unlock level GameModel.Level has
 * reached is shown, and the others become greyed, unclickable locked icons. It also registers
 * itself as Instance and can hide every unit select panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitsSelectUI : MonoBehaviour
{
    [SerializeField] private GameObject[] _unitsSelect;
    [SerializeField] private GameObject[] _unitsButtons;
    public static UnitsSelectUI Instance;

    [SerializeField] private Sprite _lockedSprite;

    [SerializeField] private int[] _unitUnlockLevel;

    // Use this for initialization
    void Start()
    {
        Instance = this;
        for (int i = 0; i < _unitsButtons.Length; i++)
        {
            // Index i also reads _unitUnlockLevel, so that array needs an entry for every button.
            if (GameModel.Level >= _unitUnlockLevel[i])
            {
                _unitsButtons[i].SetActive(true);
            }
            else
            {
                Destroy(_unitsButtons[i].GetComponent<Button>());
                _unitsButtons[i].GetComponent<Image>().sprite = _lockedSprite;
                _unitsButtons[i].GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                _unitsButtons[i].GetComponent<ButtonSelectCharacter>().DisablePrice();
            }
        }
    }

    public void DisableAllSelectUI()
    {
        for (int i = 0; i < _unitsSelect.Length; i++)
        {
            _unitsSelect[i].SetActive(false);
        }
    }
}
