/*
 * Gives a unit its lives and type and, on its first frame, adds it to GameModel's enemy or player
 * list according to _isEnemy.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    public int lives = 100;
    public UnitTypes UnitType;

    [SerializeField] private bool _isEnemy;

    void Start()
    {
        // EnergyBall picks its targets from these lists.
        if (_isEnemy)
        {
            GameModel.EnemyAllUnits.Add(gameObject);
        }
        else
        {
            GameModel.PlayerAllUnits.Add(gameObject);
        }
    }
}
