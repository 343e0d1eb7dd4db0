/*
 * Checks the game's level scripts against the stubbed engine by building small scenes in code and
 * driving them through Host. Each test makes objects with Make and attaches scripts with Add,
 * passing name and value pairs for the scripts' fields. It then advances time with Frame or Run
 * and feeds the mouse and keys through Mouse and Key. Finally it asserts on which objects are
 * active, on component state, on the GameModel and TutorialController statics and on the text
 * gathered in Log. Named records objects in _objects, and Showing lists the active ones, so
 * several tests compare whole sets of visible panels at once.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Host;

public class LevelTests : SceneTest
{
    /// <summary>
    /// Filled only by Named; registering the same name twice replaces the earlier object, which is
    /// how a second BuildGameUI makes Text read the new labels.
    /// </summary>
    readonly Dictionary<string, GameObject> _objects = new Dictionary<string, GameObject>();

    /// <summary>Objects that the test reads back by name.</summary>
    GameObject Named(string name, bool active = true)
    {
        // Objects passed active false start hidden, so a script that shows them can be checked
        // through activeSelf.
        var go = Make(name);
        go.SetActive(active);
        return _objects[name] = go;
    }

    static Transform BuildCamera()
    {
        // The castle's CameraMinX sits at the origin, which the swipe test relies on as the
        // camera's left end at x 0.
        Add<PlayerCastleVisuals>(Make("Castle")).CameraMinX = Make("CameraMinX").transform;
        // The root sits at z -10 and the camera is its child, so under the stub's ScreenPointToRay
        // a ray starts at (x, y, -10), in front of objects placed at z 0 or 20.
        var root = Make("CameraRoot", null, 0, 0, -10);
        Add<Camera>(Make("Camera", root.transform));
        Add<Inertia>(Make("Inertia"), "refObject", root.transform);
        return root.transform;
    }

    /// <summary>
    /// Seven frames of 0.1 s: x eases from 500 to 500+dx over the first five steps, then holds
    /// while the button is down for one frame and is released on the last. For dx -300 the x values
    /// are 500, 440, 380, 320, 260, 200, 200.
    /// </summary>
    static void Swipe(float dx)
    {
        for (int i = 0; i <= 6; i++)
        {
            Mouse(500 + dx * System.Math.Min(i, 5) / 5, 300, i < 6);
            Frame(0.1f);
        }
    }

    /// <summary>
    /// The button is pressed for one 0.1 s frame and released on the next, so code that reacts to
    /// the press or to the release both see it.
    /// </summary>
    static void Click(float x, float y)
    {
        Mouse(x, y, true);
        Frame(0.1f);
        Mouse(x, y, false);
        Frame(0.1f);
    }

    /// <summary>
    /// Only game, gold and level start active; every other panel is hidden until a Set call shows
    /// it.
    /// </summary>
    GameUI BuildGameUI()
    {
        return Add<GameUI>(Make("UI"), "_gameUI", Named("game"), "_goldText", Add<Text>(Named("gold")), "_levelText", Add<Text>(Named("level")),
            "_victoryUI", Named("victory", false), "_youLostUI", Named("lost", false), "_battleUI", Named("battle", false),
            "_pauseUI", Named("pause", false), "_blackLoadingOverlay", Named("overlay", false));
    }

    string Text(string name) => _objects[name].GetComponent<Text>().text;

    /// <summary>
    /// With the stub's AudioSource, isPlaying holds for length seconds after Play, so a clip of 10
    /// stays busy through a whole test step.
    /// </summary>
    static AudioSource Source(float length = 1)
    {
        return Add<AudioSource>(Make("Source"), "clip", new AudioClip { length = length });
    }

    [Fact]
    public void EnemyHouseShowsTheChosenMission()
    {
        // With GameModel.EnemyHouseSprite not yet set in this test, the first renderer keeps the
        // sprite it was built with.
        var sceneSprite = new Sprite();
        var keeps = Add<SpriteRenderer>(Make("House"), "sprite", sceneSprite);
        Add<SetEnemyHouseGameImage>(keeps.gameObject, "_spriteRenderer", keeps);
        Frame(0.1f);
        Assert.Same(sceneSprite, keeps.sprite);

        GameModel.EnemyHouseSprite = new Sprite();
        var chosen = Add<SpriteRenderer>(Make("House"), "sprite", sceneSprite);
        Add<SetEnemyHouseGameImage>(chosen.gameObject, "_spriteRenderer", chosen);
        Frame(0.1f);
        Assert.Same(GameModel.EnemyHouseSprite, chosen.sprite);
    }

    [Fact]
    public void GameUIShowsLevelGoldPanelsAndAds()
    {
        GameModel.Level = 21;
        var ui = BuildGameUI();
        Frame(0.1f);
        // The level label is expected for level 21 here, while level 22 further down must leave it
        // empty.
        Assert.Equal("第21关", Text("level"));
        // Ad requests are checked as text written to Log.
        Assert.Contains("ad BANNER bannerbattle", Log.ToString());
        Assert.Contains("ad INTERSTITIAL intervalnewlevel", Log.ToString());

        GameModel.Gold = 123;
        // Setting Gold alone does not update the label; UpdateGold must be called before reading
        // it.
        ui.UpdateGold();
        Assert.Equal("123", Text("gold"));
        // Each Set call is expected to show its own panel and hide the one before it, as the
        // paired asserts check: battle replaces game, pause replaces battle, victory replaces
        // pause.
        ui.SetBattleUI();
        Assert.True(_objects["battle"].activeSelf);
        Assert.False(_objects["game"].activeSelf);
        ui.SetPausedUI();
        Assert.True(_objects["pause"].activeSelf);
        Assert.False(_objects["battle"].activeSelf);
        ui.SetBlackOverlay();
        Assert.True(_objects["overlay"].activeSelf);
        ui.SetVictoryUI();
        Assert.True(_objects["victory"].activeSelf);
        Assert.False(_objects["pause"].activeSelf);
        ui.SetYouLostUI();
        Assert.True(_objects["lost"].activeSelf);
        // Both the level-clear and the fail interstitials must have been requested by the time
        // victory and loss have been shown.
        Assert.Contains("ad INTERSTITIAL intervallevelclear", Log.ToString());
        Assert.Contains("ad INTERSTITIAL intervalfailshow", Log.ToString());

        GameModel.Level = 22;
        BuildGameUI();
        Frame(0.1f);
        // The second BuildGameUI replaced the "level" entry, so this reads the new label.
        Assert.Equal("", Text("level"));
    }

    [Fact]
    public void BackKeyHandsTheExitToTheAndroidPlayer()
    {
        BuildGameUI();
        Frame(0.1f);
        // Escape is delivered for the next frame; the Android call shows up in Log because the
        // stub's CallStatic writes the class and method name.
        Key(KeyCode.Escape);
        Frame(0.1f);
        Assert.Contains("ad INTERSTITIAL intervalexitgame", Log.ToString());
        Assert.Contains("com.unity3d.player.UnityPlayer.onReturnButtonClicked", Log.ToString());
    }

    Text _tutorialText;

    void BuildTutorial()
    {
        Add<TutorialController>(Make("Tutorial"), "_tutorialText", _tutorialText = Add<Text>(Make("Text")), "_castleIcons", Named("castleIcons"),
            "_tutorialTextPanel", Named("textPanel"), "_arrowGoldMiner", Named("arrowGoldMiner"), "_arrowSoldier", Named("arrowSoldier"),
            "_gameUI", Named("game"), "_arrowSwipeR", Named("arrowSwipeR"), "_arrowSwipeL", Named("arrowSwipeL"),
            "_unitActions", Named("unitActions"), "_arrowAttack", Named("arrowAttack"));
    }

    /// <summary>
    /// Only objects registered with Named count, judged by activeSelf; names are sorted so expected
    /// arrays can be written in order.
    /// </summary>
    string[] Showing() => _objects.Where(o => o.Value.activeSelf).Select(o => o.Key).OrderBy(n => n).ToArray();

    [Fact]
    public void TutorialWalksFromSwipesToTheAttack()
    {
        BuildCamera();
        BuildTutorial();
        // After 1.8 s the tutorial is asking for a swipe to the right.
        Run(1.8f);
        Assert.Equal(new[] { "arrowSwipeR", "castleIcons", "textPanel" }, Showing());
        Assert.Equal("Swipe!", _tutorialText.text);
        // A negative dx drags the camera towards higher x, which satisfies the right-swipe step
        // and brings up the left-swipe arrow.
        Swipe(-1200);
        Assert.Equal(new[] { "arrowSwipeL", "castleIcons", "textPanel" }, Showing());
        Swipe(1200);
        Run(1);
        Assert.Equal(new[] { "arrowGoldMiner", "game", "textPanel" }, Showing());
        Assert.Equal("Train 2 Gold Miners", _tutorialText.text);
        // The counters are set directly in place of training units; two miners move the tutorial
        // on to soldiers.
        TutorialController.TrainedGoldMiners = 2;
        Run(1.2f);
        Assert.Equal(new[] { "arrowSoldier", "game", "textPanel" }, Showing());
        Assert.Equal("Train 3 Soldiers", _tutorialText.text);
        TutorialController.TrainedSoldiers = 3;
        // Unit actions must still be hidden 27 s after the miner count was set and shown by 27.4
        // s, that is between 25.8 and 26.2 s after the soldier count was set.
        Run(25.8f);
        Assert.False(_objects["unitActions"].activeSelf);
        Run(0.4f);
        Assert.Equal(new[] { "game", "unitActions" }, Showing());
        Run(1.2f);
        Assert.True(_objects["arrowAttack"].activeSelf);
        // Selecting attack through GameModel is expected to hide the attack arrow at once, with no
        // frame in between.
        GameModel.OnPlayerSelectAttackInvoke();
        Assert.False(_objects["arrowAttack"].activeSelf);

        // _objects is cleared too, since it would otherwise still hold objects made before the
        // Reset.
        Reset();
        _objects.Clear();
        // At level 1 the tutorial is expected to skip its steps and go straight to the game UI
        // with unit actions within 3 s.
        GameModel.Level = 1;
        BuildCamera();
        BuildTutorial();
        Run(3);
        Assert.Equal(new[] { "game", "unitActions" }, Showing());
    }

    [Fact]
    public void SwipesMoveTheCameraWithinItsEnds()
    {
        var root = BuildCamera();
        var other = Make("OtherRoot", null, 0, 0, -10).transform;
        Add<MoveCamera>(Camera.main.gameObject, "inertia", Inertia.Instance, "_root", other);
        Add<BoxCollider>(Make("Ground", null, 0, 50), "size", new Vector3(10, 10, 10));
        // The ray from (0, -50, -10) misses the Ground box, which spans y 45 to 55, so the camera
        // stays under its first root. The ray from (0, 50, -10) falls inside it, and the camera
        // moves under the other root.
        Click(0, -50);
        Assert.Same(root, Camera.main.transform.parent);
        Click(0, 50);
        Assert.Same(other, Camera.main.transform.parent);
        // Inertia's target is expected to follow the camera to its new root.
        Assert.Same(other, Inertia.Instance.refObject);

        // A left drag of 300 must carry the root past x 30 by release, and inertia must add at
        // least 1 more over 2 s without passing 60.
        Swipe(-300);
        var released = other.position.x;
        Assert.True(released > 30);
        Run(2);
        Assert.InRange(other.position.x, released + 1, 60);
        Assert.False(Inertia.Instance.CameraNearEnemyCastle());
        // A drag far beyond the level clamps the root at x 100 on the enemy side, and the opposite
        // drag clamps it at x 0 next to the player castle.
        Swipe(-3000);
        Assert.Equal(100, other.position.x);
        Assert.True(Inertia.Instance.CameraNearEnemyCastle());
        Swipe(3000);
        Assert.Equal(0, other.position.x);
        Assert.True(Inertia.Instance.CameraNearPlayerCastle());
    }

    [Fact]
    public void TrainingPaysAndBringsTheUnitOutAtTheGate()
    {
        Add<PlayerCastleVisuals>(Make("Castle")).GatePosPlayer = Make("Gate", null, 5).transform;
        BuildGameUI();
        Add<UnitsRegistry>(Make("Registry"));
        Add<Character>(Prefab("Units/GoldMiner")).UnitType = UnitTypes.GoldMiner;
        Add<Character>(Prefab("Units/UnarmedKnight")).UnitType = UnitTypes.UnarmedKnight;
        var miner = Add<ButtonSelectCharacter>(Make("Miner"), "_unitType", UnitTypes.GoldMiner);
        var knight = Add<ButtonSelectCharacter>(Make("Knight"), "_unitType", UnitTypes.UnarmedKnight);
        // The tutorial counters are zeroed first, so the asserts at the end see exactly one unit
        // of each kind.
        TutorialController.TrainedGoldMiners = TutorialController.TrainedSoldiers = 0;
        GameModel.Gold = 80;
        Frame(0.1f);

        // From 80 gold the two presses cost 75 together, leaving 5, and a third miner press is
        // refused at 5 gold.
        miner.OnPress();
        knight.OnPress();
        Assert.Equal(5, GameModel.Gold);
        Assert.Equal("5", Text("gold"));
        miner.OnPress();
        Assert.Equal(5, GameModel.Gold);
        // No unit may appear within 5.8 s of the presses; both must be out by 7 s, in press order,
        // at the gate's x of 5.
        Run(5.8f);
        Assert.Empty(GameModel.PlayerAllUnits);
        Run(1.2f);
        Assert.Equal(new[] { UnitTypes.GoldMiner, UnitTypes.UnarmedKnight }, GameModel.PlayerAllUnits.Select(u => u.GetComponent<Character>().UnitType));
        Assert.All(GameModel.PlayerAllUnits, u => Assert.Equal(5, u.transform.position.x));
        Assert.Equal(1, TutorialController.TrainedGoldMiners);
        Assert.Equal(1, TutorialController.TrainedSoldiers);
    }

    [Fact]
    public void UnitsUnderTheirLevelAreLocked()
    {
        // With unlock levels 1 and 2 at level 1, button 0 stays usable. Button 1 loses its Button
        // component, shows the locked sprite at half alpha and hides its price.
        GameModel.Level = 1;
        var locked = new Sprite();
        var buttons = new[] { 0, 1 }.Select(i =>
        {
            var go = Named("button" + i);
            Add<Button>(go);
            Add<Image>(go);
            Add<ButtonSelectCharacter>(go, "_price", Named("price" + i));
            return go;
        }).ToArray();
        var ui = Add<UnitsSelectUI>(Make("Select"), "_unitsSelect", new[] { Named("select0"), Named("select1") }, "_unitsButtons", buttons,
            "_lockedSprite", locked, "_unitUnlockLevel", new[] { 1, 2 });
        Frame(0.1f);

        Assert.NotNull(buttons[0].GetComponent<Button>());
        Assert.True(_objects["price0"].activeSelf);
        Assert.Null(buttons[1].GetComponent<Button>());
        Assert.Same(locked, buttons[1].GetComponent<Image>().sprite);
        Assert.Equal(0.5f, buttons[1].GetComponent<Image>().color.a);
        Assert.False(_objects["price1"].activeSelf);
        ui.DisableAllSelectUI();
        Assert.False(_objects["select0"].activeSelf || _objects["select1"].activeSelf);
    }

    [Fact]
    public void UnitActionsSelectTheTactic()
    {
        var click = Source();
        Add<GameSounds>(Make("Sounds"), "_buttonSound", click);
        // A location from the registry is set first because UnitActionsButtons is built in this
        // test with one from GameModel in place.
        GameModel.LocationInfo = LocationMissionRegistry.LocationInfoList[0][1];
        var selected = new Color(1, 0, 0);
        var attack = Add<Button>(Make("Attack"));
        var defend = Add<Button>(Make("Defend"));
        var actions = Add<UnitActionsButtons>(Make("Actions"), "_colorSelected", selected, "_colorSelectable", Color.white,
            "_imageAttack", Add<Image>(attack.gameObject), "_imageDefense", Add<Image>(defend.gameObject), "_buttonAttack", attack, "_buttonDefnse", defend,
            "_circleAttack", Named("circleAttack"), "_circleDefense", Named("circleDefense"), "_showUnitActionsBackground", Named("dark"));
        Frame(0.1f);
        // Start is expected to hide the darkened background.
        Assert.False(_objects["dark"].activeSelf);

        // Choosing attack records the tactic, plays the click and shows only the attack circle. It
        // disables the attack button so it cannot be chosen again, and colours it as selected
        // while the other stays white.
        actions.OnSelectAttack();
        Assert.Equal(TacticTypes.Attack, GameModel.PlayerTactic);
        Assert.True(click.isPlaying);
        Assert.Equal(new[] { "circleAttack" }, Showing());
        Assert.False(attack.enabled);
        Assert.True(defend.enabled);
        Assert.Equal(selected, attack.GetComponent<Image>().color);
        Assert.Equal(Color.white, defend.GetComponent<Image>().color);

        actions.OnSelectDefense();
        Assert.Equal(TacticTypes.Defend, GameModel.PlayerTactic);
        Assert.Equal(new[] { "circleDefense" }, Showing());
        Assert.True(attack.enabled);
        Assert.False(defend.enabled);
    }

    [Fact]
    public void FormationButtonsMoveTheMarkerUnlessSomethingIsOpen()
    {
        BuildCamera();
        Add<PrivacyPolicy>(Make("Policy"), "_consentUI", Named("consent", false), "_policyText", Named("policy", false));
        var notification = Add<NotificationWindow>(Make("Notification"), "_notificationText", Add<TextMeshProUGUI>(Make("Text")), "_window", Named("window"));
        var marker = Make("Marker").transform;
        Add<FormationButtonsVisuals>(Make("Formations"), "_selection", marker);
        // Formations sit at z 20 with a 4-unit box, so a click at (10, 5) or (20, 5) lands a stub
        // ray from the camera at z -10 inside exactly one of them.
        foreach (var x in new[] { 10, 20 })
        {
            var formation = Make("Formation", null, x, 5, 20);
            Add<BoxCollider>(formation, "size", new Vector3(4, 4, 4));
            Add<FormationButton>(formation);
        }
        Frame(0.1f);
        Click(10, 5);
        Assert.Equal(10, marker.position.x);

        // Clicks over the UI, or while the consent screen, policy text or notification window is
        // open, must leave the marker where the first click put it.
        PointerOverUI(true);
        Click(20, 5);
        PointerOverUI(false);
        foreach (var open in new[] { "consent", "policy", "window" })
        {
            _objects[open].SetActive(true);
            Click(20, 5);
            _objects[open].SetActive(false);
        }
        Assert.Equal(10, marker.position.x);
        Click(20, 5);
        Assert.Equal(20, marker.position.x);
    }

    static Character Enemy(UnitTypes type, float x)
    {
        // Each enemy is a Character flagged through _isEnemy, placed at x on the ground line.
        var enemy = Add<Character>(Make("Enemy", null, x), "_isEnemy", true);
        enemy.UnitType = type;
        return enemy;
    }

    [Fact]
    public void EnergyBallsHitTheNearestEnemyOnce()
    {
        Add<EnergyBall>(Prefab("Game/EnergyBall"));
        var viking = Enemy(UnitTypes.EnemyViking, 5);
        var bot = Enemy(UnitTypes.Bot, 50);
        var skeleton = Enemy(UnitTypes.Skeleton, 100);
        Add<ShootEnergyBall>(Make("Wizard", null, 50, 2));
        Frame(0.1f);
        // Two balls start at x 0 and x 100, beside the enemies at x 5 and 100; the asserts fix
        // only their combined effect.
        var balls = new[] { GameFactory.CreateGameObject("Game/EnergyBall", new Vector3(0, 2, 0)), GameFactory.CreateGameObject("Game/EnergyBall", new Vector3(100, 2, 0)) };
        Run(0.3f);
        // No ball has reached anything after 0.3 s. By 0.6 s both balls are gone, the viking has
        // lost between 7 and 14 lives, and the skeleton and bot are untouched.
        Assert.Equal(100, viking.lives);
        Run(0.3f);
        Assert.InRange(viking.lives, 86, 93);
        Assert.Equal(100, skeleton.lives);
        // Assert.False on a destroyed object works through the implicit bool of Object, which
        // reads destroyed objects as false.
        Assert.All(balls, ball => Assert.False(ball));
        Assert.Equal(100, bot.lives);
        Run(1.6f);
        // The bot beside the wizard at x 50 loses lives over the following 1.6 s and again over
        // the next 2.2 s, while the viking's lives stay in their earlier range.
        Assert.InRange(bot.lives, 72, 86);
        Run(2.2f);
        Assert.InRange(viking.lives, 86, 93);
        Assert.InRange(bot.lives, 44, 72);
    }

    [Fact]
    public void EnergyBallsWithoutATargetOrTooOldAreGone()
    {
        Add<EnergyBall>(Prefab("Game/EnergyBall"));
        var enemyBall = GameFactory.CreateGameObject("Game/EnergyBall", new Vector3(0, 0, 0));
        // An enemy-side ball, with only an enemy Character in the scene, must be gone within two
        // frames.
        enemyBall.GetComponent<EnergyBall>().SetIsEnemy();
        Enemy(UnitTypes.EnemyViking, 0);
        Frame(0.1f);
        Frame(0.1f);
        Assert.False(enemyBall);

        // The second ball at z 200 must still exist after 9.9 s and be gone by 10.2 s.
        var ball = GameFactory.CreateGameObject("Game/EnergyBall", new Vector3(0, 2, 200));
        Run(9.9f);
        Assert.True(ball);
        Run(0.3f);
        Assert.False(ball);
    }

    [Fact]
    public void GoldIsLaidRemovedNearbyAndCollected()
    {
        var prefab = Prefab("Game/Gold/Gold0");
        Add<GoldResource>(prefab, "_container", Make("Container", prefab.transform).transform);
        Add<GoldField>(Make("Field", null, 100, 0, 50));
        // After 0.2 s the field has laid 8 pieces, each within 20 of the field on x and z.
        Run(0.2f);
        var gold = GameModel.GoldResources.ToList();
        Assert.Equal(8, gold.Count);
        Assert.All(gold, g => Assert.True(System.Math.Abs(g.transform.position.x - 100) <= 20 && System.Math.Abs(g.transform.position.z - 50) <= 20));

        Add<RemoveCloseGold>(Make("Remover", null, 100, 0, 50));
        Frame(0.1f);
        // Each piece farther than 5 from the remover must still be listed and alive, and each
        // closer one must be neither.
        Assert.All(gold, g => Assert.Equal(Vector3.Distance(g.transform.position, new Vector3(100, 0, 50)) >= 5, GameModel.GoldResources.Contains(g) && g));

        var piece = GameModel.GoldResources[0];
        var container = piece.transform.GetChild(0);
        var before = container.localScale.x;
        // A single 30 s frame, then one collect, must shrink the piece's container without
        // removing it. After a further 100 s frame and another collect, the piece leaves
        // GoldResources and is destroyed by the next frame.
        Frame(30);
        piece.CollectResource();
        Assert.True(container.localScale.x < before && piece);
        Frame(100);
        piece.CollectResource();
        Frame(0.1f);
        Assert.DoesNotContain(piece, GameModel.GoldResources);
        Assert.False(piece);
    }

    [Fact]
    public void SoundsReachTheirSourcesAndIdleOnesOnly()
    {
        var sources = Enumerable.Range(0, 4).Select(i => Source()).ToArray();
        var fields = new List<object> { "_buttonSound", sources[0], "_robotReadySound", sources[1], "_goblinReadySound", sources[2], "_wizardReadySound", sources[3] };
        var groups = new Dictionary<string, AudioSource[]>();
        foreach (var group in new[] { "_soldierReadySound", "_winSounds", "_swordSounds", "_splatSounds", "_battleStartSound" })
        {
            // Each group gets a busy source with a 10 s clip first and an idle one second, so a
            // group that picked its first source would be caught.
            groups[group] = new[] { Source(10), Source() };
            fields.AddRange(new object[] { group, Add<SoundsGroup>(Make(group), "_soundClips", new[] { new AudioClip { length = 1 } }, "_audioSource", groups[group]) });
        }
        var sounds = Add<GameSounds>(Make("Sounds"), fields.ToArray());
        Frame(0.1f);
        foreach (var busy in groups.Values)
        {
            // Starting the first source of every group marks it busy before any sound is asked
            // for.
            busy[0].Play();
        }

        sounds.PlayButtonSound();
        sounds.PlayRobotReadySound();
        sounds.PlayGoblinReadySound();
        sounds.PlayWizardReadySound();
        Assert.All(sources, s => Assert.True(s.isPlaying));
        sounds.PlayVictorySound();
        sounds.BattleStartSound(1.5f);
        sounds.PlaySoldierReadySound(0.5f);
        var spot = new Vector3(3, 4, 5);
        sounds.PlaySwordSounds(spot);
        sounds.PlaySplatSounds(spot);
        // Every group must have started its second, idle source, while the busy first one keeps
        // its 10 s clip.
        Assert.All(groups.Values, g => Assert.True(g[1].isPlaying && g[1].clip.length == 1 && g[0].clip.length == 10));
        // Pitch and position go only to the source that plays: the battle start at 1.5, the
        // soldier at 0.5, and sword and splat moved to the spot, while the busy splat source stays
        // at x 0.
        Assert.Equal(1.5f, groups["_battleStartSound"][1].pitch);
        Assert.Equal(0.5f, groups["_soldierReadySound"][1].pitch);
        Assert.Equal(1, groups["_soldierReadySound"][0].pitch);
        Assert.Equal(spot, groups["_swordSounds"][1].transform.position);
        Assert.Equal(spot, groups["_splatSounds"][1].transform.position);
        Assert.Equal(0, groups["_splatSounds"][0].transform.position.x);
    }

    [Fact]
    public void NotificationShowsItsTextUntilOk()
    {
        var text = Add<TextMeshProUGUI>(Make("Text"));
        var window = Add<NotificationWindow>(Make("Notification"), "_notificationText", text, "_window", Named("window"));
        Frame(0.1f);
        // The window is expected to start closed and to report it through IsUIActive.
        Assert.False(window.IsUIActive);
        window.ShowNotification("Not enough gold");
        Assert.Equal("Not enough gold", text.text);
        Assert.True(window.IsUIActive);
        window.OnButtonOk();
        Assert.False(window.IsUIActive);
    }

    [Fact]
    public void TerrainsShareOneColourAndRotation()
    {
        var materials = new[] { new Material(), new Material() };
        // Two terrains with separate materials must end with the same colour, the same _TintColor
        // and the same rotation, with alpha 1.
        var terrains = materials.Select(m => Add<TerrainVisuals>(Make("Terrain"), "_material", m)).ToArray();
        Frame(0.1f);
        Assert.Equal(materials[0].color, materials[1].color);
        Assert.Equal(materials[0].color, materials[1].GetColor("_TintColor"));
        Assert.Equal(1, materials[0].color.a);
        Assert.Equal(terrains[0].transform.eulerAngles, terrains[1].transform.eulerAngles);
    }

    [Fact]
    public void BucketStartsEmptyAndFillsHalfway()
    {
        var fill = Make("Fill").transform;
        // The fill starts away from the origin so the assert shows that Start moves it back to (0,
        // 0, 0).
        fill.localPosition = new Vector3(9, 9, 9);
        var bucket = Add<ResourceBucketVisuals>(Make("Bucket"), "_fill", fill, "_scaleEmpty", new Vector3(0, 0, 0), "_scaleFull", new Vector3(2, 2, 2), "_posFull", new Vector3(0, 4, 0));
        Frame(0.1f);
        Assert.Equal(new Vector3(0, 0, 0), fill.localPosition);
        // Half fill gives halfway values: position (0, 2, 0) from (0, 4, 0) full, and scale (1, 1,
        // 1) between 0 and 2.
        bucket.SetFillPercent(0.5f);
        Assert.Equal(new Vector3(0, 2, 0), fill.localPosition);
        Assert.Equal(new Vector3(1, 1, 1), fill.localScale);
    }

    [Fact]
    public void MoveTransformMovesByItsVelocity()
    {
        var mover = Add<MoveTransform>(Make("Mover"), "_direction", new Vector3(2, 0, 0));
        // A velocity of 2 on x over 1 s ends near x 2; the small range allows for summing the many
        // frame steps in floats.
        Run(1);
        Assert.InRange(mover.transform.position.x, 1.99f, 2.01f);
    }

    [Fact]
    public void ReviewAsksWithTheLanguageTexts()
    {
        Add<Review>(Make("Review"));
        Frame(0.1f);
        // The review request must use the two language texts, joined with " / " after
        // "askForReview: ".
        Assert.Contains("askForReview: " + Language.Get("REVIEW_HELLO") + " / " + Language.Get("REVIEW_TEXT_GOOGLE"), Log.ToString());
    }
}
