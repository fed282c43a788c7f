/*
 * Builds the game's two kinds of scene as plain object trees, and stands in for input and physics
 * on them. Register hands Engine a builder for each scene name. Engine.Load wakes the objects only
 * after the builder returns, so every reference wired here is set before any script's Awake.
 * BuildArena serves both Arena and Race and builds the objects for every game type, many of them
 * inactive. Tap, Hit and Enter deliver the UI and contact messages straight to the scripts through
 * SendMessage.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: the scenes built as their scene files would hold them, taps on the UI, and the
/// contacts that Unity's physics would report.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Six colors given as myColors to the PuckInGoalScript of the puck prefab.
    /// </summary>
    static readonly Color[] puckColors =
    {
        Color.white, Color.red, new Color(0, 0, 1), Color.green, Color.yellow, new Color(0.5f, 0.5f, 0.5f)
    };
    /// <summary>
    /// One rotate key per slot: player i and team player i both get keys[i], so player 1 turns with
    /// Q and player 4 with M, while the bot gets KeyCode.None.
    /// </summary>
    static readonly KeyCode[] keys = { KeyCode.Q, KeyCode.P, KeyCode.Z, KeyCode.M };

    /// <summary>
    /// Only these three names can be loaded, and Engine.Load throws ArgumentException for any
    /// other; Arena and Race share one builder that branches on the game mode.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("MainMenu", BuildMainMenu);
        Engine.RegisterScene("Arena", () => BuildArena(GameModeManager.GameMode.Arena));
        Engine.RegisterScene("Race", () => BuildArena(GameModeManager.GameMode.Race));
    }

    /// <summary>
    /// Taps a toggle of a toggle group (the toggles under one parent): each toggle that changes
    /// calls CheckIsOpen, as its onValueChanged would.
    /// </summary>
    public static void Tap(GameObject toggle)
    {
        // A toggle that is not interactable leaves the whole group as it was.
        if (!toggle.GetComponent<Toggle>().interactable) return;
        // Every child of this parent is read as a Toggle.
        Transform group = toggle.transform.parent;
        for (int i = 0; i < group.childCount; i++)
        {
            GameObject other = group.GetChild(i).gameObject;
            bool isOn = other == toggle;
            // Only toggles whose state changes get CheckIsOpen: tapping 3Player while 1Player is
            // on sends it to 1Player (now off) and to 3Player (now on), and tapping a toggle that
            // is already on sends nothing.
            if (other.GetComponent<Toggle>().isOn == isOn) continue;
            other.GetComponent<Toggle>().isOn = isOn;
            other.SendMessage("CheckIsOpen");
        }
    }

    /// <summary>Two colliders touch: both get OnCollisionEnter2D with the other.</summary>
    public static void Hit(GameObject a, GameObject b)
    {
        // Each side's Collision2D names the other object and puts its single contact point at that
        // other object's position; a's handler runs before b's.
        a.SendMessage("OnCollisionEnter2D", new Collision2D(b, b.transform.position));
        b.SendMessage("OnCollisionEnter2D", new Collision2D(a, a.transform.position));
    }

    /// <summary>An object enters a trigger: both get OnTriggerEnter2D with the other's collider.</summary>
    public static void Enter(GameObject mover, GameObject trigger)
    {
        // The mover is told first; an object without a Collider2D makes the other side receive
        // null.
        mover.SendMessage("OnTriggerEnter2D", trigger.GetComponent<Collider2D>());
        trigger.SendMessage("OnTriggerEnter2D", mover.GetComponent<Collider2D>());
    }

    /// <summary>
    /// Both rely on the Paddle and Goal children that Player creates.
    /// </summary>
    public static GameObject Paddle(GameObject player) => player.transform.Find("Paddle").gameObject;
    public static GameObject Goal(GameObject player) => player.transform.Find("Goal").gameObject;

    /// <summary>
    /// The tag defaults to Untagged, and with no parent the object is a scene root; tag and parent
    /// are set before activeness.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent ? parent.transform : null;
        go.SetActive(active);
        return go;
    }

    static GameObject Toggle(string name, GameObject group)
    {
        // A menu toggle: an Animator beside the Toggle, placed under the group whose children Tap
        // switches.
        GameObject toggle = Make(name, group);
        toggle.AddComponent<Animator>();
        toggle.AddComponent<Toggle>();
        return toggle;
    }

    static Button Button(string name, GameObject parent = null, bool active = true)
    {
        GameObject button = Make(name, parent, active: active);
        button.AddComponent<Image>();
        return button.AddComponent<Button>();
    }

    /// <summary>
    /// The object names here are the ones Program finds the toggles by; each of the four game type
    /// toggles carries its own name as myGameType.
    /// </summary>
    static void BuildMainMenu()
    {
        Make("_InitializeGameType").AddComponent<InitializeGameType>();
        Make("_AdmobAdManager").AddComponent<AdmobAdManager>();
        Make("_StartupAd").AddComponent<ShowInterstitialOnStartup>();

        GameObject gameTypes = Make("GameTypes");
        GameObject[] p = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            p[i] = Toggle((i + 1) + "Player", gameTypes);
            p[i].AddComponent<ToggleScript>().myGameType = (i + 1) + "Player";
        }
        GameObject modes = Make("Modes");
        GameObject freeForAll = Toggle("FreeForAll", modes);
        // FreeForAll and 2vs2 both point p4 at the 4Player toggle; only 2vs2 is given a
        // myGameType.
        freeForAll.AddComponent<ToggleFree4All2v2Script>().p4 = p[3];
        GameObject twoVsTwo = Toggle("2vs2", modes);
        ToggleFree4All2v2Script teams = twoVsTwo.AddComponent<ToggleFree4All2v2Script>();
        teams.p4 = p[3];
        teams.myGameType = "2vs2";
        CheckCurrentGameType check = Make("_CheckCurrentGameType").AddComponent<CheckCurrentGameType>();
        (check.p1, check.p2, check.p3, check.p4, check.freeForAll, check.twoVsTwo) = (p[0], p[1], p[2], p[3], freeForAll, twoVsTwo);

        GameObject levels = Make("Levels");
        ToggleModeScript arena = Toggle("Arena", levels).AddComponent<ToggleModeScript>();
        arena.levelToLoad = "Arena";
        // The info button has no parent and starts inactive, so it sits outside the Levels group
        // that Tap walks, which holds toggles only.
        arena.optionalButtonToSetActive = Button("FormationInfoButton", active: false);
        Toggle("Race", levels).AddComponent<ToggleModeScript>().levelToLoad = "Race";
        // The Play button is a bare object with LoadCurrentGameType and no Button component;
        // Program calls LoadLevelNow on it directly.
        Make("PlayButton").AddComponent<LoadCurrentGameType>();

        SoundOnOff sound = Button("SoundButton").gameObject.AddComponent<SoundOnOff>();
        sound.soundOnSprite = new Sprite();
        sound.soundOffSprite = new Sprite();

        Menu mainPanel = Menu("MainPanel");
        Menu("OptionsPanel");
        Make("_MenuManager").AddComponent<MenuManager>().currentMenu = mainPanel;
        GameObject info = Make("InfoPanel");
        info.AddComponent<Animator>();
        info.AddComponent<InfoPanelAnimationControl>();
        Make("QuitButton").AddComponent<QuitButton>();

        GameObject signIn = Button("GooglePlayButton").gameObject;
        signIn.AddComponent<GooglePlaySignInButton>().myText = Make("Text", signIn).AddComponent<Text>();
        Make("AchievementsButton").AddComponent<ShowAchievements>();
        Make("RemoveAdsButton").AddComponent<RemoveAdsScript>();
        Make("RestoreAdsButton").AddComponent<RestoreAds>();
    }

    static Menu Menu(string name)
    {
        GameObject menu = Make(name);
        menu.AddComponent<Animator>();
        menu.AddComponent<CanvasGroup>();
        menu.AddComponent<RectTransform>();
        return menu.AddComponent<Menu>();
    }

    /// <summary>
    /// Builds every object any game type may need, for Arena and Race alike; the mode picks between
    /// orbit formations and a moving camera with a death line.
    /// </summary>
    static void BuildArena(GameModeManager.GameMode mode)
    {
        Make("_GameModeManager").AddComponent<GameModeManager>().myGameMode = mode;
        Make("_TimeManager").AddComponent<TimeManager>();
        ScoreCounter scoreCounter = Make("_ScoreCounter").AddComponent<ScoreCounter>();
        GameObject music = Make("MusicPlayer", tag: "MusicPlayer");
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicPlayer>();
        Make("_Ads").AddComponent<ShowAdOnStart>();
        Make("_BackToMenu").AddComponent<BackToMenuScript>();

        // One Effect prefab is shared as the death particles, paddle hit particles, power-shot
        // indicator, hit spawn and each player's spawned object.
        GameObject effect = Engine.Prefab("Effect");
        effect.AddComponent<RandomizeStartRotation>();
        effect.AddComponent<WaitAndDestroyObject>();

        Camera camera = Make("Main Camera").AddComponent<Camera>();
        BorderController borders = Make("_Borders").AddComponent<BorderController>();
        borders.myCamera = camera;
        borders.topBorder = Wall("Top", "WallHorizontal");
        borders.bottomBorder = Wall("Bottom", "WallHorizontal");
        borders.leftBorder = Wall("Left", "WallVertical");
        borders.rightBorder = Wall("Right", "WallVertical");
        GameObject killBorder = Make("KillBorder");
        killBorder.AddComponent<Collider2D>();
        killBorder.AddComponent<PlayerKillBorder>();

        PuckSpawner puckSpawner = Make("_PuckSpawner", tag: "PuckSpawner").AddComponent<PuckSpawner>();
        puckSpawner.puckPrefab = Puck(effect);
        (puckSpawner.minX, puckSpawner.maxX, puckSpawner.minY, puckSpawner.maxY) = (-10, 10, -5, 5);

        GameObject controlCanvas = Make("ControlCanvas");
        GameObject controlCanvas2vs2 = Make("ControlCanvas2vs2");
        GameObject hints1to4 = Make("Hints");
        GameObject hints2vs2 = Make("Hints2vs2");
        GameObject[] players = new GameObject[4];
        GameObject[] teamPlayers = new GameObject[4];
        GameObject[] controls = new GameObject[4];
        GameObject[] hints = new GameObject[4];
        // Each slot i builds two players, Player(i+1) for free-for-all games and TeamPlayer(i+1)
        // for 2vs2, sharing position, heading and key.
        for (int i = 0; i < 4; i++)
        {
            // Players 1 and 3 start on the left heading right, 2 and 4 on the right heading left.
            var position = new Vector3(i % 2 == 0 ? -8 : 8, i < 2 ? 4 : -4, 0);
            float angle = i % 2 == 0 ? 0 : 180;
            // The free-for-all control buttons start inactive, while the 2vs2 ones below are built
            // active.
            controls[i] = Button("Control" + (i + 1), controlCanvas, false).gameObject;
            controls[i].AddComponent<ButtonCooldown>();
            // Only Hints gets hint children; Hints2vs2 is left empty.
            hints[i] = Make("Hint" + (i + 1), hints1to4, active: false);
            players[i] = Player(Make("Player" + (i + 1), active: false), i + 1, i + 1, position, angle, keys[i], controls[i], effect);
            GameObject teamControl = Button("TeamControl" + (i + 1), controlCanvas2vs2).gameObject;
            teamControl.AddComponent<ButtonCooldown>();
            // Team one is number 1 (players 1 and 3), team two number 2; their pucks score as players 1 and 2.
            teamPlayers[i] = Player(Make("TeamPlayer" + (i + 1), active: false), i % 2 + 1, i % 2 + 1, position, angle, keys[i], teamControl, effect);
        }
        // The score counter reads the four free-for-all players only; team players are not in this
        // list.
        scoreCounter.playerStates = players.Select(pl => pl.GetComponent<PlayerState>()).ToArray();

        // The bot is player 5 with paddle state 5, so its paddle is Untagged, and it has no key or
        // control button; built as a prefab, it is what the two bot spawners below are given to
        // spawn.
        GameObject bot = Player(Engine.Prefab("Bot"), 5, 5, Vector3.zero, 0, KeyCode.None, null, effect);
        Engine.SetField(bot.AddComponent<BotController>(), "myMovement", bot.GetComponent<PlayerMovementScript>());
        GameObject[] botSpawners = new GameObject[2];
        for (int i = 0; i < botSpawners.Length; i++)
        {
            botSpawners[i] = Make("BotSpawner" + (i + 1), active: false);
            botSpawners[i].transform.position = new Vector3(0, i == 0 ? 4 : -4, 0);
            botSpawners[i].AddComponent<BehaviourSpawnObject>().objectToSpawn = bot;
        }

        // Stays null in Arena, where the camera gets no movement; PlayerSpawner receives it either
        // way.
        BehaviourMove cameraMovement = null;
        if (mode == GameModeManager.GameMode.Arena)
        {
            GameObject orbits = Make("_Orbits");
            GameObject[] formations = new GameObject[3];
            for (int i = 0; i < formations.Length; i++)
            {
                formations[i] = Make("Formation" + (i + 1), orbits);
                // Formation i gets i + 1 posts at x = 4j - 2i, centered on the formation: one post
                // at 0, then posts at -2 and 2, then posts at -4, 0 and 4.
                for (int j = 0; j <= i; j++) Post(formations[i], new Vector3(4 * j - 2 * i, 0, 0));
            }
            orbits.AddComponent<ArenaOrbitsToSpawn>().orbitFormations = formations;
        }
        else
        {
            cameraMovement = camera.gameObject.AddComponent<BehaviourMove>();
            cameraMovement.moveDirection = Vector3.right;
            cameraMovement.speed = 2;
            // The death line is parented to the camera and placed at world x -10, left of where
            // the camera starts.
            GameObject deathLine = Make("DeathLine", camera.gameObject);
            deathLine.transform.position = new Vector3(-10, 0, 0);
            deathLine.AddComponent<Collider2D>();
            deathLine.AddComponent<DeathLineTrigger>();
            // The race formation is a prefab, so its posts and trigger, being its children, count
            // as prefab through their root and stay out of the scene; OrbitSpawnerRace gets it as
            // its only formation.
            GameObject formation = Engine.Prefab("RaceFormation");
            Post(formation, new Vector3(0, 2, 0));
            Post(formation, new Vector3(0, -2, 0));
            GameObject trigger = Make("FormationTrigger", formation);
            trigger.AddComponent<Collider2D>();
            trigger.AddComponent<OrbitFormationTriggerRace>();
            GameObject orbitSpawner = Make("_OrbitSpawner");
            orbitSpawner.transform.position = new Vector3(10, 0, 0);
            orbitSpawner.AddComponent<OrbitSpawnerRace>().orbitFormations = new[] { formation };
        }

        SurvivalTimer survivalTimer = Make("_SurvivalTimer").AddComponent<SurvivalTimer>();
        Engine.SetField(survivalTimer, "myTextMesh", Make("SurvivalText").AddComponent<TextMeshProUGUI>());

        Timer timer = Make("_Timer").AddComponent<Timer>();
        timer._text = Make("TimerText").AddComponent<Text>();
        timer.playerScoreTexts = Enumerable.Range(1, 4).Select(i => Make("ScoreText" + i, active: false)).ToArray();
        foreach (GameObject text in timer.playerScoreTexts) text.AddComponent<Text>();
        GameObject restart = Make("RestartButton", active: false);
        // mode.ToString() gives Arena or Race, the same names Register uses, so the restart button
        // names the scene being built.
        restart.AddComponent<LoadLevel>().levelToLoad = mode.ToString();
        GameObject menu = Make("MenuButton", active: false);
        menu.AddComponent<LoadLevel>().levelToLoad = "MainMenu";
        timer.endButtons = new[] { restart, menu };
        (timer.controlCanvas1, timer.controlCanvas2) = (controlCanvas, controlCanvas2vs2);

        PlayerSpawner spawner = Make("_PlayerSpawner").AddComponent<PlayerSpawner>();
        (spawner.players, spawner.players2vs2, spawner.controlls, spawner.hints) = (players, teamPlayers, controls, hints);
        (spawner.controlCanvas, spawner.controlCanvas2vs2, spawner.hints1to4, spawner.hints2vs2) = (controlCanvas, controlCanvas2vs2, hints1to4, hints2vs2);
        spawner.singlePlayerBotSpawners = botSpawners;
        spawner.cameraMovement = cameraMovement;

        GameObject startTimerObject = Make("_StartTimer");
        startTimerObject.AddComponent<AudioSource>();
        StartTimer startTimer = startTimerObject.AddComponent<StartTimer>();
        startTimer._initialCooldownObject = Make("Countdown", active: false);
        startTimer._readyCooldownObject = Make("READY", active: false);
        startTimer._setCooldownObject = Make("SET", active: false);
        startTimer._goCooldownObject = Make("GO!", active: false);
        (startTimer._hintObjects, startTimer._hintObjects2vs2) = (hints1to4, hints2vs2);
        // Eight movement scripts: the four free-for-all players first, then the four team players.
        startTimer.playerMovements = players.Concat(teamPlayers).Select(pl => pl.GetComponent<PlayerMovementScript>()).ToArray();
    }

    static GameObject Wall(string name, string tag)
    {
        GameObject wall = Make(name, tag: tag);
        wall.AddComponent<Collider2D>();
        wall.AddComponent<BallBorder>();
        return wall;
    }

    static void Post(GameObject formation, Vector3 offset)
    {
        // Posts are tagged Orbit and placed by offset from the formation's position at the time of
        // the call.
        GameObject post = Make("Post", formation, "Orbit");
        post.transform.position = formation.transform.position + offset;
        post.AddComponent<Collider2D>();
    }

    static GameObject Puck(GameObject effect)
    {
        // The puck is a prefab tagged Puck, the tag Program searches for; its particle child
        // starts inactive.
        GameObject puck = Engine.Prefab("Puck");
        puck.tag = "Puck";
        puck.AddComponent<Rigidbody2D>();
        puck.AddComponent<Collider2D>();
        puck.AddComponent<SpriteRenderer>();
        puck.AddComponent<AudioSource>();
        GameObject particles = Make("Particles", puck, active: false);
        particles.AddComponent<ParticleSystem>();
        particles.AddComponent<TrailRenderer>();
        particles.AddComponent<SetTrailRendererSortingLayer>();
        PuckInGoalScript inGoal = puck.AddComponent<PuckInGoalScript>();
        inGoal.myColors = puckColors;
        // PuckInGoalScript gets the particle system component, while Puck.myParticles below gets
        // the particle object itself.
        Engine.SetField(inGoal, "myParticles", particles.GetComponent<ParticleSystem>());
        Puck puckScript = puck.AddComponent<Puck>();
        puckScript.myParticles = particles;
        puckScript.powerShotIndicatorPrefab = effect;
        puck.AddComponent<PuckVelocityScript>();
        Engine.SetField(puck.AddComponent<SpawnParticleSystemOnHit>(), "objectToSpawn", effect);
        return puck;
    }

    /// <summary>A paddle player: its goal, paddle, arrow and score text are children.</summary>
    static GameObject Player(GameObject player, int number, int paddleState, Vector3 position, float angle, KeyCode key, GameObject control, GameObject effect)
    {
        // Sets the tag, place and heading on an object made by the caller: inactive for the
        // players, a prefab for the bot.
        player.tag = "Player";
        player.transform.position = position;
        player.transform.rotation = Quaternion.Euler(0, 0, angle);
        player.AddComponent<Collider2D>();
        player.AddComponent<AudioSource>();
        player.AddComponent<Animator>();
        PlayerState state = player.AddComponent<PlayerState>();
        state.playerNumber = number;
        state.deathParticles = effect;
        player.AddComponent<BehaviourSpawnObject>().objectToSpawn = effect;

        // Paddle states 1 to 4 tag the paddle Player1 to Player4, and 5 leaves it Untagged; team
        // players 1 and 3 both get Player1.
        GameObject paddle = Make("Paddle", player, paddleState < 5 ? "Player" + paddleState : "Untagged");
        paddle.AddComponent<Rigidbody2D>();
        paddle.AddComponent<Collider2D>();
        paddle.AddComponent<AudioSource>();
        paddle.AddComponent<PlayerLimitRotation>();
        PaddleScript paddleScript = paddle.AddComponent<PaddleScript>();
        // The paddle state is cast to PuckInGoalScript.puckState by its number.
        paddleScript.myState = (PuckInGoalScript.puckState)paddleState;
        paddleScript.particleSystemToSpawn = effect;
        // The Goal child needs its Collider2D, because Scenes.Enter passes it to the puck.
        Make("Goal", player, "Goal").AddComponent<Collider2D>();
        Make("Arrow", player).AddComponent<PlayerArrow>();
        GameObject score = Make("Score", player);
        score.AddComponent<TextMesh>();
        score.AddComponent<ShowScore>().myPlayerNumber = number;

        PlayerMovementScript movement = player.AddComponent<PlayerMovementScript>();
        Engine.SetField(movement, "keyToRotate", key);
        movement.rotatingObject = paddle;
        // With no control button, as for the bot, cooldownScript is null.
        movement.cooldownScript = control ? control.GetComponent<ButtonCooldown>() : null;
        return player;
    }
}
