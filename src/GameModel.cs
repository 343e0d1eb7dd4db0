using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// State shared by the map and the level scenes for the whole session.
/// </summary>
public static class GameModel
{
    public static int Level;
    /// <summary>
    /// Enough for the tutorial's two gold miners and three soldiers.
    /// </summary>
    public static int Gold = 200;
    public static int CurrentLocationIndex;
    public static LocationInfo LocationInfo = LocationMissionRegistry.LocationInfoList[0][0];
    public static Sprite EnemyHouseSprite;
    public static TacticTypes PlayerTactic = TacticTypes.Defend;

    public static List<GameObject> PlayerAllUnits = new List<GameObject>();
    public static List<GameObject> EnemyAllUnits = new List<GameObject>();
    public static List<GoldResource> GoldResources = new List<GoldResource>();

    public static event Action OnPressMission;
    public static event Action OnPlayerAttackStart;

    public static void OnPressMissionInvoke()
    {
        OnPressMission?.Invoke();
    }

    public static void OnPlayerSelectAttackInvoke()
    {
        PlayerTactic = TacticTypes.Attack;
        OnPlayerAttackStart?.Invoke();
    }

    public static void OnPlayerSelectDefenseInvoke()
    {
        PlayerTactic = TacticTypes.Defend;
    }
}
