// Plays Unity's part: builds the map and level scenes as their scene files would hold them (blank
// objects where art would be), runs the frames and passes typed commands on as input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using static Host;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Each frame advances time by one thirtieth of a second, so "wait S" runs S*30 frames; for
    /// example, "wait 2" runs 60 frames and Host.Now grows by 2.
    /// </summary>
    const float Step = 1 / 30f;
    /// <summary>
    /// Press looks up buttons by name in this list, which holds every button UIButton made. Reset
    /// destroys the objects but leaves them in the list, so readers test each entry before using
    /// it.
    /// </summary>
    static readonly List<GameObject> _buttons = new List<GameObject>();
    /// <summary>
    /// The status line names each entry that is still alive and active in the hierarchy.
    /// </summary>
    static readonly List<GameObject> _panels = new List<GameObject>();
    /// <summary>
    /// Each function adds one part to the status line. BuildLevel clears the map's parts, because
    /// Reset destroyed the objects they read.
    /// </summary>
    static readonly List<Func<string>> _status = new List<Func<string>>();

    static void Main()
    {
        BuildMap();
        // This first frame sends Start to every script of the map before the first status line is
        // printed.
        Frame(Step);
        PrintStatus();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries means repeated spaces make no empty words. An empty line gives an
            // empty array, FirstOrDefault returns null, and the default case prints the help.
            var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (a.FirstOrDefault())
            {
                case "select":
                case "selectnew":
                    // Selection buttons are named "select Z L" or "selectnew Z L", so joining the
                    // words again rebuilds the button name. "select 0  1" still matches "select 0
                    // 1".
                    Press(string.Join(" ", a));
                    break;
                case "play":
                    // Reset destroys the map, its prefabs, pending Invoke calls and input state.
                    // GameModel's static fields, such as Level, Gold and LocationInfo, carry over
                    // into the new level.
                    Reset();
                    BuildLevel();
                    Frame(Step);
                    break;
                case "wait":
                    // The bound is computed again on each pass. "wait 0.5" gives 15 frames, and
                    // "wait 0.1" gives 3.
                    for (int i = 0; i < Number(a[1]) * 30; i++)
                    {
                        Frame(Step);
                    }
                    break;
                case "swipe":
                    // The swipe takes seven frames: a press at x=500, five equal drag steps, then
                    // a release at the end point. Inertia therefore sees a drag followed by a
                    // glide.
                    for (int i = 0; i <= 6; i++)
                    {
                        // For "swipe 100", x runs 500, 520, 540, 560, 580, 600, 600. Only the
                        // first frame counts as a button down, because Mouse sets _buttonDown only
                        // when the button was up before.
                        Mouse(500 + Number(a[1]) * Math.Min(i, 5) / 5, 300, i < 6);
                        Frame(Step);
                    }
                    break;
                case "click":
                    // The press and the release each get a frame. Frame raycasts for OnMouseDown
                    // only on the frame the button went down.
                    Mouse(Number(a[1]), Number(a[2]), true);
                    Frame(Step);
                    Mouse(Number(a[1]), Number(a[2]), false);
                    Frame(Step);
                    break;
                case "key" when a[1] == "escape":
                    Key(KeyCode.Escape);
                    Frame(Step);
                    break;
                case "press":
                    // Only the first word is used, so names with spaces (the select buttons) go
                    // through the select commands instead. Both objective panels have a
                    // "closeobjectives" button, and Click runs only the one whose panel is
                    // showing.
                    Press(a[1]);
                    Frame(Step);
                    break;
                default:
                    Console.WriteLine("commands: select Z L, selectnew Z L, play, wait S, swipe DX, click X Y, key escape, press NAME");
                    // continue skips the status line, so unknown commands print only the help.
                    continue;
            }
            PrintStatus();
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse with a dot whatever the machine's locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Press(string name)
    {
        // Every live button with this exact name gets a click. Host.Click then runs only handlers
        // whose button is enabled and active in the hierarchy.
        foreach (var go in _buttons.Where(b => b && b.name == name).ToList())
        {
            Click(go);
        }
    }

    static void PrintStatus()
    {
        // activeInHierarchy also hides a panel whose own flag is on but whose parent is inactive.
        var showing = _panels.Where(p => p && p.activeInHierarchy).Select(p => p.name);
        Console.WriteLine("> " + string.Join(" | ", _status.Select(s => s())) + " | showing: " + string.Join(", ", showing));
    }

    static string Units(List<GameObject> units)
    {
        // Destroyed units are skipped. Each remaining unit is written as type and lives, for
        // example "Wizard:100 EnemyViking:100".
        return string.Join(" ", units.Where(u => u).Select(u => u.GetComponent<Character>()).Select(c => c.UnitType + ":" + c.lives));
    }

    /// <summary>An object whose showing the status line reports.</summary>
    static GameObject Panel(string name, Transform parent = null, bool active = true)
    {
        var go = Make(name, parent);
        go.SetActive(active);
        _panels.Add(go);
        return go;
    }

    /// <summary>
    /// The handler goes into Button.onClick through Add's field pairs. Callers that pass none
    /// assign onClick once the script holding the handler exists.
    /// </summary>
    static Button UIButton(string name, Transform parent, Action onClick = null)
    {
        var go = Make(name, parent);
        _buttons.Add(go);
        return Add<Button>(go, "onClick", onClick);
    }

    static void BuildMap()
    {
        var objectives = Make("Objectives");
        var panel = Panel("objectives", objectives.transform, false);
        var animator = Add<Animator>(objectives);
        // Add takes the rest of its arguments as field name and value pairs, in that order.
        var objectivesUI = Add<LocationObjectivesUIOnMap>(objectives, "_UIAnimator", animator,
            "_objectivesUI", panel, "_needMoreStarsUI", Panel("needMoreStars", objectives.transform, false));
        // The close button is a child of the panel, so a click reaches it only while the
        // objectives are showing.
        UIButton("closeobjectives", panel.transform, objectivesUI.CloseObjectives);

        var objectivesNew = Make("ObjectivesNew");
        var panelNew = Panel("objectivesNew", objectivesNew.transform, false);
        var text = Add<TextMeshProUGUI>(Make("Text", panelNew.transform));
        // The animator is declared out here so the status function at the end of BuildMap can read
        // its state.
        Animator animatorNew;
        var objectivesUINew = Add<LocationObjectivesUIOnMapNew>(objectivesNew, "_objectivesText", text,
            "_objectiveIcon", Add<Image>(Make("Icon", panelNew.transform)), "_UIAnimator", animatorNew = Add<Animator>(objectivesNew),
            "_objectivesUI", panelNew, "_needMoreStarsUI", Panel("needMoreStarsNew", objectivesNew.transform, false));
        UIButton("closeobjectives", panelNew.transform, objectivesUINew.CloseObjectives);

        var circle = Make("SelectCircle").transform;
        // Both kinds of location button report to this controller, which passes the chosen
        // location to the old or the new objectives UI.
        Add<MapScreenController>(Make("Map"), "SelectCircle", circle, "_objectivesUI", objectivesUI, "_objectivesUINew", objectivesUINew);
        var starFull = new Sprite { name = "starFull" };
        // Each location in each zone gets two buttons, named to match the select and selectnew
        // commands. The old buttons are laid out on a grid ten units apart.
        for (int z = 0; z < LocationMissionRegistry.LocationInfoList.Length; z++)
        {
            for (int l = 0; l < LocationMissionRegistry.LocationInfoList[z].Length; l++)
            {
                var button = UIButton($"select {z} {l}", null);
                button.transform.position = new Vector3(l * 10, z * 10, 0);
                // Each old button's Image holds its own sprite, named after its zone and location.
                var image = Add<Image>(button.gameObject, "sprite", new Sprite { name = $"mission {z} {l}" });
                // onClick is set only after LocationButton is added, because the handler belongs
                // to that script.
                button.onClick = Add<LocationButton>(button.gameObject, "_zoneIndex", z, "_locationIndex", l, "_squareImage", image, "_starFull", starFull).OnPress;

                var buttonNew = UIButton($"selectnew {z} {l}", null);
                buttonNew.onClick = Add<LocationButtonNew>(buttonNew.gameObject, "_zoneIndex", z, "_locationIndex", l,
                    "_lockImage", Make("Lock", buttonNew.transform), "_stars", Make("Stars", buttonNew.transform)).OnPress;
            }
        }
        // This status part shows the level GameModel holds, the new panel's text, where the select
        // circle sits and both animators' states.
        _status.Add(() => "mission " + GameModel.Level + ": " + text.text + " (circle at " + circle.position + ") | animations: " + animator.state + ", " + animatorNew.state);
    }

    static void BuildLevel()
    {
        _status.Clear();
        // Prefabs are held under their paths, as a Resources folder would hold them, and are kept
        // out of the running scene.
        Add<EnergyBall>(Prefab("Game/EnergyBall"));
        var gold = Prefab("Game/Gold/Gold0");
        Add<GoldResource>(gold, "_container", Make("Container", gold.transform).transform);
        // There is one unit prefab for each UnitTypes value, at "Units/" plus the value's name,
        // with its UnitType already set.
        foreach (UnitTypes type in Enum.GetValues(typeof(UnitTypes)))
        {
            Add<Character>(Prefab("Units/" + type)).UnitType = type;
        }

        // The castle sits at the origin, so CameraMinX is at x=0, the gate at x=5 and the defense
        // point at x=10. Inertia keeps the camera root between 0 and its _cameraMaxX.
        var castle = Make("PlayerCastle");
        var castleVisuals = Add<PlayerCastleVisuals>(castle);
        castleVisuals.CameraMinX = Make("CameraMinX", castle.transform).transform;
        castleVisuals.GatePosPlayer = Make("Gate", castle.transform, 5).transform;
        castleVisuals.DefensePosPlayer = Make("Defense", castle.transform, 10).transform;
        var root = Make("CameraRoot", null, 0, 0, -10);
        // Inertia moves the camera root, and the camera follows as the root's child.
        var inertia = Add<Inertia>(Make("Inertia"), "refObject", root.transform);
        var camera = Make("Camera", root.transform);
        Add<Camera>(camera);
        Add<MoveCamera>(camera, "inertia", inertia, "_root", root.transform);
        // Frame sends OnMouseDown to scripts on the collider that the camera's ray hits. The
        // ground's large box and the formations' small boxes are those targets.
        var ground = Make("Ground", null, 50, 0, 50);
        Add<BoxCollider>(ground, "size", new Vector3(4000, 4000, 10));
        Add<TerrainVisuals>(ground, "_material", new Material());
        Add<SceneVisuals>(Make("SceneVisuals"));

        var ui = Make("UI");
        var gameUIPanel = Panel("gameUI", ui.transform);
        var levelText = Add<Text>(Make("Level", ui.transform));
        // The gold text starts from GameModel.Gold, which keeps its value between levels.
        var goldText = Add<Text>(Make("Gold", ui.transform), "text", GameModel.Gold.ToString());
        var gameUI = Add<GameUI>(ui, "_gameUI", gameUIPanel, "_goldText", goldText, "_levelText", levelText,
            "_victoryUI", Panel("victory", ui.transform, false), "_youLostUI", Panel("lost", ui.transform, false),
            "_battleUI", Panel("battle", ui.transform, false), "_pauseUI", Panel("pause", ui.transform, false),
            "_blackLoadingOverlay", Panel("overlay", ui.transform, false));
        // The pause button sits inside the game UI panel and is clickable only while that panel
        // shows.
        UIButton("pause", gameUIPanel.transform, gameUI.SetPausedUI);

        var sounds = Make("Sounds");
        var clip = new AudioClip { length = 1 };
        // Each call makes a new child AudioSource, and every source plays the same one-second
        // clip.
        Func<AudioSource> source = () => Add<AudioSource>(Make("Source", sounds.transform), "clip", clip);
        // Four fields hold single sources. The loop below adds five groups, each a SoundsGroup
        // with one clip and two sources.
        var fields = new List<object> { "_buttonSound", source(), "_robotReadySound", source(), "_goblinReadySound", source(), "_wizardReadySound", source() };
        foreach (var group in new[] { "_soldierReadySound", "_winSounds", "_swordSounds", "_splatSounds", "_battleStartSound" })
        {
            fields.AddRange(new object[] { group, Add<SoundsGroup>(Make(group, sounds.transform), "_soundClips", new[] { clip }, "_audioSource", new[] { source(), source() }) });
        }
        Add<GameSounds>(sounds, fields.ToArray());

        var window = Panel("notification", ui.transform);
        var notification = Add<NotificationWindow>(Make("Notification"), "_notificationText", Add<TextMeshProUGUI>(Make("Text", window.transform)), "_window", window);
        UIButton("ok", window.transform, notification.OnButtonOk);
        Add<PrivacyPolicy>(Make("PrivacyPolicy"), "_consentUI", Panel("consent", ui.transform, false), "_policyText", Panel("policy", ui.transform, false));
        var selection = Make("FormationSelection");
        Add<FormationButtonsVisuals>(Make("Formations"), "_selection", selection.transform);
        // Three formations stand at x=10, 15 and 20, each with a four-unit box so clicks can hit
        // it.
        for (int i = 0; i < 3; i++)
        {
            var formation = Make("Formation" + i, null, 10 + i * 5, 5, 20);
            Add<BoxCollider>(formation, "size", new Vector3(4, 4, 4));
            Add<FormationButton>(formation);
        }

        var unitActions = Panel("unitActions", ui.transform);
        // The tutorial text is not under the UI. The status line shows it only while its panel is
        // active.
        var tutorialText = Add<Text>(Make("TutorialText"));
        var tutorialPanel = Panel("tutorialText");
        Add<TutorialController>(Make("Tutorial"), "_tutorialText", tutorialText, "_castleIcons", Panel("castleIcons", null, false),
            "_tutorialTextPanel", tutorialPanel, "_arrowGoldMiner", Panel("arrowGoldMiner"), "_arrowSoldier", Panel("arrowSoldier"),
            "_gameUI", gameUIPanel, "_arrowSwipeR", Panel("arrowSwipeR"), "_arrowSwipeL", Panel("arrowSwipeL"),
            "_unitActions", unitActions, "_arrowAttack", Panel("arrowAttack"));

        Add<UnitsRegistry>(Make("UnitsRegistry"));
        var types = UnitsRegistry.UnitsInfo.Keys.ToArray();
        var unitButtons = types.Select(type =>
        {
            // Each button is named after its unit type, so "press" plus that name clicks it.
            var button = UIButton(type.ToString(), gameUIPanel.transform);
            Add<Image>(button.gameObject);
            button.onClick = Add<ButtonSelectCharacter>(button.gameObject, "_unitType", type, "_price", Make("Price", button.transform)).OnPress;
            return button.gameObject;
        }).ToArray();
        // Unlock levels pair the types in key order: indexes 0 and 1 unlock at 0, 2 and 3 at 1,
        // and so on.
        Add<UnitsSelectUI>(Make("UnitsSelect"), "_unitsSelect", types.Select(t => Make("Selected" + t, gameUIPanel.transform)).ToArray(),
            "_unitsButtons", unitButtons, "_lockedSprite", new Sprite(), "_unitUnlockLevel", types.Select((t, i) => i / 2).ToArray());

        var attack = UIButton("attack", unitActions.transform);
        var defend = UIButton("defend", unitActions.transform);
        // Add finds fields by their exact name, so "_buttonDefnse" must be spelled as the field is
        // declared.
        var actions = Add<UnitActionsButtons>(unitActions, "_colorSelected", new Color(1, 0.8f, 0), "_colorSelectable", Color.white,
            "_imageAttack", Add<Image>(attack.gameObject), "_imageDefense", Add<Image>(defend.gameObject),
            "_buttonAttack", attack, "_buttonDefnse", defend, "_circleAttack", Make("CircleAttack", attack.transform),
            "_circleDefense", Make("CircleDefense", defend.transform), "_showUnitActionsBackground", Panel("darkBackground", unitActions.transform));
        attack.onClick = actions.OnSelectAttack;
        defend.onClick = actions.OnSelectDefense;

        Add<GoldField>(Make("GoldField", null, 30));
        Add<RemoveCloseGold>(Make("RemoveCloseGold", null, 25));
        // The enemy house stands at x=100, the same as Inertia's default _cameraMaxX.
        var house = Make("EnemyHouse", null, 100);
        Add<SetEnemyHouseGameImage>(house, "_spriteRenderer", Add<SpriteRenderer>(house, "sprite", new Sprite { name = "house" }));
        var wizard = Make("Wizard", castle.transform, 3);
        Add<ShootEnergyBall>(wizard);
        Add<Character>(wizard).UnitType = UnitTypes.Wizard;
        for (int i = 0; i < 3; i++)
        {
            // Enemies stand at x=60, 65 and 70; the first two are vikings and the third is a
            // skeleton. Setting _isEnemy puts them on GameModel's enemy list in Start.
            Add<Character>(Make("Enemy" + i, null, 60 + i * 5), "_isEnemy", true).UnitType = i < 2 ? UnitTypes.EnemyViking : UnitTypes.Skeleton;
        }
        var bucket = Make("Bucket", null, 20);
        Add<ResourceBucketVisuals>(bucket, "_fill", Make("Fill", bucket.transform).transform, "_scaleFull", new Vector3(1, 1, 1), "_posFull", new Vector3(0, 1, 0));
        Add<Review>(Make("Review"));

        _status.Add(() => "level " + levelText.text + " | gold " + goldText.text);
        _status.Add(() => "tutorial: " + (tutorialPanel.activeInHierarchy ? tutorialText.text : ""));
        _status.Add(() => "tactic " + GameModel.PlayerTactic + " | camera x " + root.transform.position.x);
        // These lists keep destroyed units, and Units skips them.
        _status.Add(() => "player " + Units(GameModel.PlayerAllUnits) + " | enemy " + Units(GameModel.EnemyAllUnits));
        _status.Add(() => "gold pieces " + GameModel.GoldResources.Count(g => g) + " | house " + house.GetComponent<SpriteRenderer>().sprite.name);
    }
}
