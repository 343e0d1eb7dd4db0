/*
 * Moves a homing projectile toward a target chosen from the opposing side's unit list and damages
 * that target on arrival. At start it picks the target; each frame it flies toward a point 2 units
 * above the target at 10 units per second. It destroys itself when the target is gone, after 10
 * seconds, or on a hit. SetIsEnemy must run before Start for the ball to choose from the player's
 * units instead of the enemy's.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnergyBall : MonoBehaviour
{
    /// <summary>
    /// Seconds since spawn, checked against the 10 second lifetime in Update.
    /// </summary>
    float _timer = 0.0f;
    [SerializeField]
    private bool _isEnemy;
    private Transform currentTarget = null;
    // Start is called before the first frame update
    void Start()
    {
        findCurrentTarget();
    }

    public void SetIsEnemy()
    {
        _isEnemy = true;
    }

    // Update is called once per frame
    void Update()
    {
        _timer += Time.deltaTime;

        if (currentTarget == null)
        {
            Destroy(gameObject);
        }

        if (_timer > 10.0f)
        {
            Destroy(gameObject);
        }

        if (currentTarget != null)
        {
            var aimPoint = currentTarget.position;
            aimPoint.y += 2.0f;
            transform.position = Vector3.MoveTowards(transform.position, aimPoint, 10.0f * Time.deltaTime);

            // Applying damage
            Character character = currentTarget.GetComponent<Character>();
            // A hit counts within 0.2 units of the raised aim point; integer Random.Range excludes
            // its max, so each roll removes 7 to 14 lives, and a Bot or BotAlien takes a second
            // roll, 14 to 28 in total.
            if (Vector3.Distance(transform.position, aimPoint) < 0.2f)
            {
                if (character.UnitType != UnitTypes.Skeleton)
                {
                    character.lives -= Random.Range(7, 15);

                    if (character.UnitType == UnitTypes.Bot || character.UnitType == UnitTypes.BotAlien )
                    {
                        character.lives -= Random.Range(7, 15);
                    }
                }
                else
                {
                    character.lives -= Random.Range(0, 0);
                }
                Destroy(gameObject);
            }
        }
    }

    private bool IsEnemy()
    {
        return _isEnemy;
    }

    private void findCurrentTarget()
    {
        List<GameObject> allUnitsList;

        if (IsEnemy())
        {
            allUnitsList = GameModel.PlayerAllUnits;
        }
        else
        {
            allUnitsList = GameModel.EnemyAllUnits;
        }


        var dist = float.PositiveInfinity;

        foreach (var unit in allUnitsList)
        {
            if (unit != null)
            {
                if (Vector3.Distance(transform.position, unit.transform.position) < dist)
                {
                    dist = Vector3.Distance(transform.position, unit.transform.position);
                    // A nearer unit only replaces the target when none is set yet or the current
                    // one is over 2 units from the ball, so once a unit within 2 units is picked,
                    // later nearer ones are skipped.
                    if (!currentTarget || Vector3.Distance(transform.position, currentTarget.position) > 2.0f)
                    {
                        currentTarget = unit.transform;
                    }
                }
            }
        }
    }
}
