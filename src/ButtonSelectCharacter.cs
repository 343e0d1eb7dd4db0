using UnityEngine;

/// <summary>
/// A unit button of UnitsSelectUI: a press pays the unit's cost and trains it at the player's gate
/// after its build time.
/// </summary>
public class ButtonSelectCharacter : MonoBehaviour
{
    [SerializeField] private UnitTypes _unitType;
    [SerializeField] private GameObject _price;

    public void DisablePrice()
    {
        _price.SetActive(false);
    }

    public void OnPress()
    {
        var unitInfo = UnitsRegistry.UnitsInfo[_unitType];
        if (GameModel.Gold < unitInfo.TroopCosts)
        {
            return;
        }

        GameModel.Gold -= unitInfo.TroopCosts;
        GameUI.Instance.UpdateGold();
        Invoke("CreateUnit", unitInfo.BuildTime);
    }

    private void CreateUnit()
    {
        GameFactory.CreateGameObject(UnitsRegistry.UnitsInfo[_unitType].PrefabPath, PlayerCastleVisuals.Instance.GatePosPlayer.position);

        if (_unitType == UnitTypes.GoldMiner || _unitType == UnitTypes.GoldMinerAlien)
        {
            TutorialController.TrainedGoldMiners++;
        }
        else
        {
            TutorialController.TrainedSoldiers++;
        }
    }
}
