/*
 * Keeps a static table of prefab path, troop cost and build time for each listed UnitTypes value.
 * The table is rebuilt every time a UnitsRegistry object wakes, and until the first one does,
 * UnitsInfo is null.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plain data record for one unit type, with every field set through the constructor.
/// </summary>
public class UnitInfo
{
    public string PrefabPath;
    public int TroopCosts;
    public int BuildTime;

    public UnitInfo(string prefabPath, int troopCosts, int buildTime)
    {
        PrefabPath = prefabPath;
        TroopCosts = troopCosts;
        BuildTime = buildTime;
    }
}

public class UnitsRegistry : MonoBehaviour
{
    /// <summary>
    /// Filled by Init, which Awake calls.
    /// </summary>
    public static Dictionary<UnitTypes, UnitInfo> UnitsInfo;

    void Awake()
    {
        Init();
    }

    public static void Init()
    {
        // The table has fifteen entries, and each alien variant copies the cost and time of its
        // base unit. A UnitTypes value listed twice makes this initializer throw, and an unlisted
        // value has no entry, so an indexer lookup for it fails.
        UnitsInfo = new Dictionary<UnitTypes, UnitInfo>()
        {
            { UnitTypes.GoldMiner,      new UnitInfo("Units/GoldMiner",   45, 6) },
            { UnitTypes.UnarmedKnight,  new UnitInfo("Units/UnarmedKnight",     30, 6) },
            { UnitTypes.Archer,         new UnitInfo("Units/Archer",      70, 7) },
            { UnitTypes.Giant,          new UnitInfo("Units/Giant",       120, 7) },
            { UnitTypes.Goblin,         new UnitInfo("Units/Goblin",      20, 8) },
            { UnitTypes.Bot,            new UnitInfo("Units/Bot",         300, 9) },
            { UnitTypes.Wizard,         new UnitInfo("Units/Wizard",      100, 11) },
            { UnitTypes.ShieldKnight,   new UnitInfo("Units/ShieldKnight",    80, 12) },
            { UnitTypes.Cavalry,        new UnitInfo("Units/Cavalry",     150, 9) },
            { UnitTypes.GoblinCavalry,  new UnitInfo("Units/GoblinCavalry",   180, 11) },

            { UnitTypes.EnemyViking,    new UnitInfo("Units/EnemyViking",   30, 6) },

            { UnitTypes.GoldMinerAlien,        new UnitInfo("Units/GoldMinerAlien", 45, 6) },
            { UnitTypes.BotAlien,              new UnitInfo("Units/BotAlien", 300, 9) },
            { UnitTypes.GoblinAlien,           new UnitInfo("Units/GoblinAlien", 20, 8) },
            { UnitTypes.GiantAlien,            new UnitInfo("Units/GiantAlien", 120, 7) },
        };
    }
}
