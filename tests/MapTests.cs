/*
 * Tests the map screen and the static GameModel and LocationMissionRegistry by building objects
 * with Host helpers and stepping simulated frames. Host helpers Make, Add and Frame are used, with
 * Add taking alternating field names and values. SceneTest's constructor puts the host and every
 * piece of global game state back to a known start before each test. Because the tests share
 * static state, parallel test runs are turned off for the whole assembly. Each MapTests case wires
 * components, runs a frame, presses buttons, then asserts on UI objects and GameModel.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Host;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from the host's reset and a fresh session in GameModel.</summary>
public abstract class SceneTest
{
    protected readonly StringWriter Log = new StringWriter();

    protected SceneTest()
    {
        Reset();
        // Sends console output for this test into its own Log writer.
        Console.SetOut(Log);
        GameModel.Level = 0;
        GameModel.CurrentLocationIndex = 0;
        GameModel.Gold = 200;
        GameModel.PlayerTactic = TacticTypes.Defend;
        GameModel.LocationInfo = LocationMissionRegistry.LocationInfoList[0][0];
        GameModel.EnemyHouseSprite = null;
        GameModel.PlayerAllUnits.Clear();
        GameModel.EnemyAllUnits.Clear();
        GameModel.GoldResources.Clear();
        // Lock checks read IsCompleted, and tests mark locations complete. Each location in every
        // zone is cleared so no test sees another's progress.
        foreach (var zone in LocationMissionRegistry.LocationInfoList)
        {
            Array.ForEach(zone, location => location.IsCompleted = false);
        }
    }

    protected static void Run(float seconds)
    {
        // Steps in 0.1 s frames. The 0.001 margin stops float drift from adding an extra frame.
        // For Run(0.3f), a sum landing just below 0.3 would otherwise allow a fourth step.
        for (float t = 0; t < seconds - 0.001f; t += 0.1f)
        {
            Frame(0.1f);
        }
    }
}

public class MapTests : SceneTest
{
    LocationObjectivesUIOnMap _objectives;
    GameObject _panel, _needMoreStars;
    Animator _animator, _animatorNew;
    TextMeshProUGUI _text;
    Image _icon;
    Transform _circle;

    void BuildMap()
    {
        var go = Make("Map");
        // Both objectives panels are built so a test can assert on either one.
        _objectives = Add<LocationObjectivesUIOnMap>(go, "_UIAnimator", _animator = Add<Animator>(go),
            "_objectivesUI", _panel = Make("Panel"), "_needMoreStarsUI", _needMoreStars = Make("NeedMoreStars"));
        var objectivesNew = Add<LocationObjectivesUIOnMapNew>(go, "_objectivesText", _text = Add<TextMeshProUGUI>(go), "_objectiveIcon", _icon = Add<Image>(go),
            "_UIAnimator", _animatorNew = Add<Animator>(Make("Animator")), "_objectivesUI", Make("PanelNew"), "_needMoreStarsUI", Make("NeedMoreStarsNew"));
        // The controller holds the selection circle and both objectives UIs. Pressing a location
        // should move the circle to that button's x.
        Add<MapScreenController>(go, "SelectCircle", _circle = Make("Circle").transform, "_objectivesUI", _objectives, "_objectivesUINew", objectivesNew);
    }

    static LocationButton Button(int zone, int location, Sprite mission = null, float x = 0)
    {
        var go = Make("Button", null, x);
        // Each button gets a fresh star sprite. The first test checks that only the completed
        // button ends with a non-null Image sprite.
        return Add<LocationButton>(go, "_zoneIndex", zone, "_locationIndex", location, "_squareImage", Add<Image>(go, "sprite", mission), "_starFull", new Sprite());
    }

    [Fact]
    public void MapButtonsHideLockedLocationsAndShowStars()
    {
        LocationMissionRegistry.LocationInfoList[0][0].IsCompleted = true;
        var completed = Button(0, 0);
        var open = Button(0, 1);
        var locked = Button(0, 2);
        var stars = Make("Stars");
        Add<LocationButtonNew>(Make("ButtonNew"), "_zoneIndex", 0, "_locationIndex", 1, "_lockImage", Make("Lock"), "_stars", stars);
        // One frame lets the buttons apply their lock and completion state before the asserts.
        Frame(0.1f);

        Assert.NotNull(completed.GetComponent<Image>().sprite);
        Assert.True(open.gameObject.activeSelf);
        Assert.Null(open.GetComponent<Image>().sprite);
        // Location 2 is hidden because location 1 has not been completed.
        Assert.False(locked.gameObject.activeSelf);
        Assert.True(stars.activeSelf);
    }

    [Fact]
    public void ChoosingAMissionShowsItsObjectivesAndStoresIt()
    {
        BuildMap();
        var mission = new Sprite();
        var first = Button(0, 0);
        var second = Button(0, 1, mission, 7);
        var lockedZone = Button(1, 0);
        Frame(0.1f);

        // Location 0 has no mission sprite. The second press then replaces text, font size and
        // icon on the new panel.
        first.OnPress();
        Assert.Equal(48, _text.fontSize);
        second.OnPress();
        Assert.Equal("Destroy the enemy castle", _text.text);
        Assert.Equal(57, _text.fontSize);
        Assert.Same(mission, _icon.sprite);
        Assert.Equal("ObjectivesUIAppear", _animatorNew.state);
        Assert.Same(mission, GameModel.EnemyHouseSprite);
        Assert.Equal(1, GameModel.CurrentLocationIndex);
        // Level matches zone × 3 + location, since zone 0 holds three locations. Here (0,1) gives
        // 1, and (1,2) in the next test gives 5.
        Assert.Equal(1, GameModel.Level);
        Assert.Same(LocationMissionRegistry.LocationInfoList[0][1], GameModel.LocationInfo);
        Assert.Equal(7, _circle.position.x);

        // Zone 1 is still locked, so this press leaves Level at 1.
        lockedZone.OnPress();
        Assert.Equal(1, GameModel.Level);
    }

    [Fact]
    public void LocationButtonNewOpensTheObjectivesPanel()
    {
        BuildMap();
        // Completing all of zone 0 unlocks zone 1.
        Array.ForEach(LocationMissionRegistry.LocationInfoList[0], location => location.IsCompleted = true);
        var button = Add<LocationButtonNew>(Make("ButtonNew"), "_zoneIndex", 1, "_locationIndex", 2, "_lockImage", Make("Lock"), "_stars", Make("Stars"));
        Frame(0.1f);

        button.OnPress();
        Assert.True(_panel.activeSelf);
        Assert.False(_needMoreStars.activeSelf);
        Assert.Equal("ObjectivesUIAppear", _animator.state);
        Assert.Equal(5, GameModel.Level);

        // Switches from the objectives panel to the need-more-stars view.
        _objectives.SetNeedMoreStars(GameModel.LocationInfo, 1);
        Assert.False(_panel.activeSelf);
        Assert.True(_needMoreStars.activeSelf);
        _objectives.CloseObjectives();
        Assert.Equal("ObjectivesUIClose", _animator.state);
    }

    [Fact]
    public void LocksFollowTheZonesAndLocationsBefore()
    {
        var zone0 = LocationMissionRegistry.LocationInfoList[0];
        zone0[0].IsCompleted = true;
        // A location opens only once the one before it is completed.
        Assert.False(LocationMissionRegistry.GetIsLocationLocked(0, 1));
        Assert.True(LocationMissionRegistry.GetIsLocationLocked(0, 2));
        zone0[1].IsCompleted = true;
        // A zone stays locked until every location of the previous zone is done.
        Assert.True(LocationMissionRegistry.IsZoneLocked(1));
        Assert.True(LocationMissionRegistry.GetIsLocationLocked(1, 0));
        zone0[2].IsCompleted = true;
        Assert.False(LocationMissionRegistry.IsZoneLocked(1));
        Assert.False(LocationMissionRegistry.GetIsLocationLocked(1, 0));
        Assert.True(LocationMissionRegistry.GetIsLocationLocked(1, 1));
    }

    [Fact]
    public void OnlyTheAttackRaisesTheAttackEvent()
    {
        int attacks = 0, missions = 0;
        Action onAttack = () => attacks++, onMission = () => missions++;
        GameModel.OnPlayerAttackStart += onAttack;
        GameModel.OnPressMission += onMission;
        GameModel.OnPlayerSelectAttackInvoke();
        Assert.Equal(TacticTypes.Attack, GameModel.PlayerTactic);
        GameModel.OnPlayerSelectDefenseInvoke();
        Assert.Equal(TacticTypes.Defend, GameModel.PlayerTactic);
        GameModel.OnPressMissionInvoke();
        // Handlers are removed before asserting so a failed assert cannot leave them attached to
        // the static events for later tests.
        GameModel.OnPlayerAttackStart -= onAttack;
        GameModel.OnPressMission -= onMission;
        // Selecting defense raises no attack event, so the count stays at one.
        Assert.Equal(1, attacks);
        Assert.Equal(1, missions);
    }
}
