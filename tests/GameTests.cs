using System.Linq;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests : World
{
    /// <summary>
    /// Looks the object up by name through GameObject.Find, so a missing object makes the
    /// GetComponent call throw rather than return null.
    /// </summary>
    static Toggle Toggle(string name) => GameObject.Find(name).GetComponent<Toggle>();

    [Fact]
    public void ChooseTheGameTypeInTheMenu()
    {
        MainMenu();
        // A fresh start is expected to store 1Player as the game type.
        Assert.Equal("1Player", PlayerPrefs.GetString("GameType"));
        // The 2vs2 toggle starts locked and is expected to unlock only once 4Player is chosen,
        // which is checked after the frame below.
        Assert.False(Toggle("2vs2").interactable);
        Scenes.Tap(GameObject.Find("3Player"));
        Assert.Equal("3Player", PlayerPrefs.GetString("GameType"));
        Scenes.Tap(GameObject.Find("4Player"));
        // The unlock is checked after a frame, not straight after the tap.
        Engine.Frame();
        Assert.True(Toggle("2vs2").interactable);
        Scenes.Tap(GameObject.Find("2vs2"));
        Assert.Equal("2vs2", PlayerPrefs.GetString("GameType"));

        // Reopening the menu reads the stored "2vs2" back, so both the 4Player and 2vs2 toggles
        // show on and 1Player shows off.
        MainMenu();
        Assert.True(Toggle("4Player").isOn);
        Assert.True(Toggle("2vs2").isOn);
        Assert.False(Toggle("1Player").isOn);
    }

    [Fact]
    public void ChooseTheLevelAndStartIt()
    {
        MainMenu();
        GameObject arena = GameObject.Find("Arena");
        GameObject optionalButton = arena.GetComponent<ToggleModeScript>().optionalButtonToSetActive.gameObject;
        Scenes.Tap(GameObject.Find("Race"));
        Assert.Equal("Race", PlayerPrefs.GetString("LevelToLoad"));
        // Choosing Race hides the optional button and choosing Arena shows it, so the button's
        // state follows the last level tapped.
        Assert.False(optionalButton.activeSelf);
        Scenes.Tap(arena);
        Assert.Equal("Arena", PlayerPrefs.GetString("LevelToLoad"));
        Assert.True(optionalButton.activeSelf);
        // Loads the level stored under LevelToLoad, which is "Arena" after the tap above.
        Find<LoadCurrentGameType>().LoadLevelNow();
        Assert.Equal("Arena", SceneManager.GetActiveScene().name);

        // A LoadLevel on a new object reloads the current level; the StartTimer check confirms the
        // reloaded scene is the arena.
        new GameObject("Restart").AddComponent<LoadLevel>().LoadLevelNow();
        Assert.NotNull(Find<StartTimer>());
        LoadSceneImmediately splash = new GameObject("Splash").AddComponent<LoadSceneImmediately>();
        (splash.SceneToLoad, splash.waitingTime) = ("MainMenu", 1);
        // With a waiting time of 1, the switch must not happen by 0.9 s but must happen by 1.1 s.
        Engine.Run(0.9f);
        Assert.Equal("Arena", SceneManager.GetActiveScene().name);
        Engine.Run(0.2f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MenuScreens()
    {
        MainMenu();
        MenuManager manager = Find<MenuManager>();
        Menu main = manager.currentMenu;
        Menu options = GameObject.Find("OptionsPanel").GetComponent<Menu>();
        Assert.True(main.isOpen);
        Assert.False(options.isOpen);
        // ShowMenu closes the current menu as it opens the new one, so exactly one of the two is
        // open.
        manager.ShowMenu(options);
        Assert.False(main.isOpen);
        Assert.True(options.isOpen);
        // The menu's controller moves an open menu to its Open state.
        options.GetComponent<Animator>().Play("Open");
        // The frame lets the open state reach the CanvasGroups: only the open menu is expected to
        // take input.
        Engine.Frame();
        Assert.True(options.GetComponent<CanvasGroup>().interactable);
        Assert.False(main.GetComponent<CanvasGroup>().interactable);

        InfoPanelAnimationControl info = Find<InfoPanelAnimationControl>();
        info.OpenPanel();
        Assert.True(info.GetComponent<Animator>().GetBool("isOpen"));
        info.ClosePanel();
        Assert.False(info.GetComponent<Animator>().GetBool("isOpen"));
        Find<QuitButton>().QuitApplication();
        Assert.True(Application.quitRequested);

        Load("2Player");
        // The key stays held until the test ends; one frame with Escape is expected to return from
        // the match to MainMenu.
        Input.heldKeys.Add(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SoundOnAndOff()
    {
        MainMenu();
        SoundOnOff sound = Find<SoundOnOff>();
        Image image = sound.GetComponent<Button>().image;
        // Sound defaults to on (1).
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOn"));
        Assert.Same(sound.soundOnSprite, image.sprite);
        // Each SwitchSound flips the pref, the listener volume (0 or 1) and the button sprite
        // together. This call turns sound off, and the next one turns it back on.
        sound.SwitchSound();
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Same(sound.soundOffSprite, image.sprite);
        sound.SwitchSound();
        Assert.Equal(1, AudioListener.volume);
        Assert.Same(sound.soundOnSprite, image.sprite);
    }

    [Fact]
    public void PickTheArenasPostFormation()
    {
        Load("2Player");
        ArenaOrbitsToSpawn orbits = Find<ArenaOrbitsToSpawn>();
        // Gives the indices, among the first three formations, of those whose objects are active.
        int[] Shown() => Enumerable.Range(0, 3).Where(i => orbits.orbitFormations[i].activeSelf).ToArray();
        Assert.Equal(new[] { 0 }, Shown());
        // From formation 0, Previous wraps round to the last of the three (2), and Next from 2
        // wraps back to 0.
        orbits.SetPreviousOrbitFormation();
        Assert.Equal(new[] { 2 }, Shown());
        orbits.SetNextOrbitFormation();
        Assert.Equal(new[] { 0 }, Shown());
        orbits.SetNextOrbitFormation();
        // A further Next lands on 1 and stores it, so the reload below starts on formation 1 with
        // only that formation shown.
        Assert.Equal(1, PlayerPrefs.GetInt("OrbitFormation"));

        Load("2Player");
        orbits = Find<ArenaOrbitsToSpawn>();
        Assert.Equal(1, orbits.currentFormationIndex);
        Assert.Equal(new[] { 1 }, Shown());
    }

    [Fact]
    public void MusicAcrossScenes()
    {
        Load("2Player");
        GameObject music = GameObject.FindWithTag("MusicPlayer");
        Load("2Player");
        // After a reload the first music player is still there and no second one exists, so one
        // instance is kept across levels.
        Assert.Equal(new[] { music }, GameObject.FindGameObjectsWithTag("MusicPlayer"));
        MainMenu();
        // The menu is expected to have no music player at all, so it is removed on returning
        // there.
        Assert.Empty(GameObject.FindGameObjectsWithTag("MusicPlayer"));
    }

    [Fact]
    public void Ads()
    {
        PlayerPrefs.SetInt("Ads", 1);
        MainMenu();
        // Counted after the menu load, so any ad the menu itself shows is not included.
        int shown = InterstitialAd.showCount;
        for (int start = 1; start <= 3; start++)
        {
            // Each of the first three level starts only counts up (1, 2, 3) and shows no ad.
            Load("2Player");
            Assert.Equal(start, PlayerPrefs.GetInt("AdsCounter"));
        }
        Assert.Equal(shown, InterstitialAd.showCount);
        // The fourth start shows one ad and resets the counter to 0.
        Load("2Player");
        Assert.Equal(shown + 1, InterstitialAd.showCount);
        Assert.Equal(0, PlayerPrefs.GetInt("AdsCounter"));

        // AdStartup makes the next menu load show an ad and clear the flag.
        PlayerPrefs.SetInt("AdStartup", 1);
        MainMenu();
        Assert.Equal(shown + 2, InterstitialAd.showCount);
        Assert.Equal(0, PlayerPrefs.GetInt("AdStartup"));

        // With ads removed, a level load and a menu load are expected to neither load nor show an
        // ad.
        Find<RemoveAdsScript>().RemoveAdsNow();
        int loaded = InterstitialAd.loadCount;
        Load("2Player");
        MainMenu();
        Assert.Equal(loaded, InterstitialAd.loadCount);
        Assert.Equal(shown + 2, InterstitialAd.showCount);
        Find<RestoreAds>().RestoreAdsNow();
        Load("2Player");
        // After restoring ads, a single level load is expected to leave the counter at 1.
        Assert.Equal(1, PlayerPrefs.GetInt("AdsCounter"));
    }

    [Fact]
    public void GooglePlaySignInAndAchievements()
    {
        MainMenu();
        GooglePlaySignInButton button = Find<GooglePlaySignInButton>();
        Image image = button.GetComponent<Button>().image;
        // After sign-in and one frame, the button turns green with "Connected" and the pref
        // remembers the sign-in.
        button.SignInNow();
        Engine.Frame();
        Assert.Equal((Color.green, "Connected"), (image.color, button.myText.text));
        Assert.Equal(1, PlayerPrefs.GetInt("AuthenticateUser"));
        Find<ShowAchievements>().ShowAchievementsNow();
        // The cast relies on sign-in having made PlayGamesPlatform the active platform, since
        // Social.Active starts as Local, whose user cannot sign in.
        Assert.True(((PlayGamesPlatform)Social.Active).achievementsShown);

        // When already connected, SignInOrOutNow signs out and clears the pref.
        button.SignInOrOutNow();
        Assert.Equal("Disconnected", button.myText.text);
        Assert.Equal(0, PlayerPrefs.GetInt("AuthenticateUser"));
        // The next attempt is made to fail, so the button shows red with "Connecting failed".
        PlayGamesPlatform.failNextSignIn = true;
        button.SignInOrOutNow();
        Assert.Equal((Color.red, "Connecting failed"), (image.color, button.myText.text));

        // The next start signs in by itself after an earlier success.
        Engine.Reset();
        // Set after Reset, so the new menu start sees the pref and signs in without a tap.
        PlayerPrefs.SetInt("AuthenticateUser", 1);
        MainMenu();
        Assert.True(Social.localUser.authenticated);
        Assert.Equal("Connected", Find<GooglePlaySignInButton>().myText.text);
    }

    [Fact]
    public void MatchSetupForTheGameType()
    {
        PlayerSpawner spawner = Load("3Player");
        // For 3Player, the first three of the four players, controls and hints are active and the
        // fourth is not.
        Assert.Equal(new[] { true, true, true, false }, spawner.players.Select(p => p.activeSelf));
        Assert.Equal(new[] { true, true, true, false }, spawner.controlls.Select(c => c.activeSelf));
        Assert.Equal(new[] { true, true, true, false }, spawner.hints.Select(h => h.activeSelf));
        // Every puck starts at least 6 units from every player, including the inactive fourth one.
        Assert.All(Pucks(), puck => Assert.All(spawner.players, p => Assert.True(Vector3.Distance(puck.transform.position, p.transform.position) >= 6)));

        spawner = Load("2vs2");
        // In 2vs2 the players array is replaced by players2vs2, and the separate Player1 and
        // ControlCanvas objects are gone.
        Assert.Equal(spawner.players2vs2, spawner.players);
        Assert.All(spawner.players, p => Assert.True(p.activeSelf));
        Assert.Null(GameObject.Find("Player1"));
        Assert.Null(GameObject.Find("ControlCanvas"));

        spawner = Load("1Player");
        // Bots appear between 5.9 s and 6.1 s after the solo start, two of them.
        Engine.Run(5.9f);
        Assert.Null(Find<BotController>());
        Engine.Run(0.2f);
        Assert.All(spawner.singlePlayerBotSpawners, s => Assert.True(s.activeSelf));
        Assert.Equal(2, Object.FindObjectsOfType<BotController>().Length);
    }

    [Fact]
    public void StartCountdown()
    {
        PlayerSpawner spawner = Load("1Player");
        StartTimer start = Find<StartTimer>();
        GameObject player = spawner.players[0];
        Vector3 before = player.transform.position;
        // The countdown steps are about a second apart after an initial 3 s. The initial step is
        // shown until 3 s, Ready from 3 s, Set from 4 s, Go from 5 s, and all are hidden by 6.1 s.
        Assert.True(start._initialCooldownObject.activeSelf);

        Engine.Run(3.1f);
        Assert.True(start._readyCooldownObject.activeSelf);
        Assert.False(start._initialCooldownObject.activeSelf);
        Engine.Run(1);
        Assert.True(start._setCooldownObject.activeSelf);
        Assert.False(start._readyCooldownObject.activeSelf);
        Engine.Run(1);
        Assert.True(start._goCooldownObject.activeSelf);
        // While Go shows, the player has not moved and the survival clock is off.
        Assert.Equal(before, player.transform.position);
        Assert.False(Find<SurvivalTimer>().isCounting);

        Engine.Run(1);
        Assert.False(start._goCooldownObject.activeSelf);
        // Only at 6.1 s do the music, puck launch, survival clock and player movement start.
        Assert.True(GameObject.FindWithTag("MusicPlayer").GetComponent<AudioSource>().isPlaying);
        Assert.Contains(Pucks(), p => p.GetComponent<Rigidbody2D>().velocity.magnitude > 0);
        Assert.True(Find<SurvivalTimer>().isCounting);
        Assert.NotEqual(before, player.transform.position);
        player.GetComponent<PlayerMovementScript>().HandleMovementRequest();
        // A movement request after the start makes the paddle spin.
        Assert.NotEqual(0, Scenes.Paddle(player).GetComponent<Rigidbody2D>().angularVelocity);
    }

    [Fact]
    public void PaddleControlAndMovement()
    {
        GameObject player = Load("2Player").players[0];
        Engine.Run(6.1f);
        PlayerMovementScript movement = player.GetComponent<PlayerMovementScript>();
        Rigidbody2D paddle = Scenes.Paddle(player).GetComponent<Rigidbody2D>();
        Button control = Find<PlayerSpawner>().controlls[0].GetComponent<Button>();
        Vector3 start = player.transform.position;
        Engine.Frame();
        // After the start, one frame is expected to move the player 0.2 units along +x.
        Assert.Equal(0.2f, (player.transform.position - start).x, 3);
        // Touching the Left wall turns the x direction to -1.
        Scenes.Enter(player, GameObject.Find("Left"));
        Assert.Equal(-1, movement.GetMovementDirection().x);

        // Q is held for exactly one frame and gives the first player's paddle an angular velocity
        // of -20.
        Input.heldKeys.Add(KeyCode.Q);
        Engine.Frame();
        Input.heldKeys.Clear();
        Assert.Equal(-20, paddle.angularVelocity);
        Engine.Frame();
        // The control button is locked right after the spin and unlocks within 1.1 s.
        Assert.False(control.interactable);
        Engine.Run(1.1f);
        Assert.True(control.interactable);

        GameObject post = GameObject.FindWithTag("Orbit");
        // The player is placed 2 units above a post before entering its trigger, so the orbit
        // radius is 2.
        player.transform.position = post.transform.position + new Vector3(0, 2, 0);
        Scenes.Enter(player, post);
        movement.HandleMovementRequest();
        Engine.Run(0.5f);
        Assert.Equal(2, Vector3.Distance(player.transform.position, post.transform.position), 3);
        // Over 0.5 s the distance stays 2 while the y offset moves away from 2, so the player
        // circles the post instead of leaving it.
        Assert.NotEqual(2, (player.transform.position - post.transform.position).y, 1);
        movement.HandleMovementRequest();
        Vector3 radius = player.transform.position - post.transform.position;
        Vector3 direction = movement.GetMovementDirection();
        // A second request leaves the orbit along the tangent: the direction is perpendicular to
        // the radius, so their dot product is 0.
        Assert.Equal(0, direction.x * radius.x + direction.y * radius.y, 3);
        Engine.Frame();
        // After a frame, the Arrow child's right axis points along the normalized movement
        // direction.
        Vector3 arrow = player.transform.Find("Arrow").right;
        Assert.Equal(movement.GetMovementDirection().normalized.x, arrow.x, 3);
        Assert.Equal(movement.GetMovementDirection().normalized.y, arrow.y, 3);
    }

    [Fact]
    public void TakingPucksOverAndScoring()
    {
        PlayerSpawner spawner = Load("2Player");
        ScoreCounter score = Find<ScoreCounter>();
        GameObject[] pucks = Pucks();
        GameObject puck = pucks[0];
        PuckInGoalScript inGoal = puck.GetComponent<PuckInGoalScript>();
        // A hit by the first player's paddle scores for p1. A hit by the second player takes the
        // puck over: p1 drops back to 0, p2 gains 1 and the puck takes myColors[2].
        Scenes.Hit(Scenes.Paddle(spawner.players[0]), puck);
        Assert.Equal((1, 0), (score.p1Score, score.p2Score));
        Scenes.Hit(Scenes.Paddle(spawner.players[1]), puck);
        Assert.Equal((0, 1), (score.p1Score, score.p2Score));
        Assert.Equal(inGoal.myColors[2], puck.GetComponent<SpriteRenderer>().color);
        // A repeat hit by the owner changes no score.
        Scenes.Hit(Scenes.Paddle(spawner.players[1]), puck);
        Assert.Equal((0, 1), (score.p1Score, score.p2Score));
        Engine.Frame();
        // The frame lets the second player's score label show "1".
        Assert.Equal("1", spawner.players[1].transform.Find("Score").GetComponent<TextMesh>().text);

        GameObject goal = Scenes.Goal(spawner.players[1]);
        // The puck owned by the second player enters that player's goal and raises p2Score from 1
        // to 2.
        Scenes.Enter(puck, goal);
        Assert.Equal(2, score.p2Score);
        Engine.Run(1);
        // After 1 s the puck is held in the goal at the goal's position. It is relaunched at speed
        // 10 by 2.1 s later and leaves the goal state within a further 0.5 s.
        Assert.True(inGoal.IsInGoal());
        Assert.Equal(goal.transform.position, puck.transform.position);
        Engine.Run(1.1f);
        Assert.Equal(10, puck.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
        Engine.Run(0.5f);
        Assert.False(inGoal.IsInGoal());

        Scenes.Hit(Scenes.Paddle(spawner.players[0]), pucks[1]);
        // A puck owned by the first player entering the second player's goal costs that player a
        // life (down to 1) and destroys the puck.
        Scenes.Enter(pucks[1], goal);
        Engine.Frame();
        Assert.Equal(1, spawner.players[1].GetComponent<PlayerState>().lives);
        // Uses the engine's == operator, which treats a destroyed object as null; Assert.Null
        // would fail because the reference itself is still set.
        Assert.True(pucks[1] == null);
    }

    [Fact]
    public void PowerShotAndSlowMotion()
    {
        PlayerSpawner spawner = Load("2Player");
        GameObject puck = Pucks()[0];
        Rigidbody2D body = puck.GetComponent<Rigidbody2D>();
        body.velocity = new Vector2(7, 0);
        Scenes.Hit(Scenes.Paddle(spawner.players[0]), puck);
        // A paddle hit at 7 doubles the speed to 14 and sets time to 0.05. Time then recovers to
        // between 0.5 and 0.6 at 0.5 s and to 1 at 1 s.
        Assert.Equal(14, body.velocity.x);
        Assert.Equal(0.05f, Time.timeScale);
        Assert.True(puck.GetComponent<Puck>().myParticles.activeSelf);
        Engine.Run(0.5f);
        Assert.InRange(Time.timeScale, 0.5f, 0.6f);
        Engine.Run(0.5f);
        Assert.Equal(1, Time.timeScale);

        body.velocity = new Vector2(30, 0);
        Engine.Frame();
        // At speed 30 the puck gets drag 3, and at 20 the drag is back to 0, so drag brakes only
        // fast pucks.
        Assert.Equal(3, body.drag);
        body.velocity = new Vector2(20, 0);
        Engine.Frame();
        Assert.Equal(0, body.drag);
    }

    [Fact]
    public void PuckSpawning()
    {
        Load("2Player");
        PuckSpawner spawner = Find<PuckSpawner>();
        GameObject[] wave = Pucks();
        // The first wave is four pucks, all at rest.
        Assert.Equal(4, wave.Length);
        Assert.All(wave, p => Assert.Equal(0, p.GetComponent<Rigidbody2D>().velocity.magnitude));
        Engine.Run(15.1f);
        // By 15.1 s exactly one more puck exists, still at rest with a spawn cooldown of 12. It is
        // launched within the next 2.1 s.
        GameObject timed = Pucks().Except(wave).Single();
        Assert.Equal(12, spawner.maxCooldown);
        Assert.Equal(0, timed.GetComponent<Rigidbody2D>().velocity.magnitude);
        Engine.Run(2.1f);
        Assert.NotEqual(0, timed.GetComponent<Rigidbody2D>().velocity.magnitude);
        Engine.Run(10);
        // At 27.2 s there are six pucks and the cooldown has dropped to 9, and at 36.2 s seven
        // pucks with the cooldown still 9.
        Assert.Equal((6, 9f), (Pucks().Length, spawner.maxCooldown));
        Engine.Run(9);
        Assert.Equal((7, 9f), (Pucks().Length, spawner.maxCooldown));
    }

    [Fact]
    public void LivesDeathAndRespawn()
    {
        PlayerSpawner spawner = Load("2Player");
        GameObject player = spawner.players[1];
        PlayerState state = player.GetComponent<PlayerState>();
        GameObject border = Find<PlayerKillBorder>().gameObject;
        Scenes.Enter(player, border);
        // The first fall over the border costs a life (2 to 1) without death. The player then
        // respawns within 1.1 s inside x in [-6, 6] and y in [-3, 3].
        Assert.Equal((1, false), (state.lives, state.isDead));
        Engine.Run(1.1f);
        Assert.InRange(player.transform.position.x, -6, 6);
        Assert.InRange(player.transform.position.y, -3, 3);
        Scenes.Enter(player, border);
        // The second fall kills the player and starts the end-of-match countdown.
        Assert.True(state.isDead);
        Assert.True(Find<Timer>().countdownActivated);

        GameObject bot = Bot(spawner);
        Engine.Frame();
        Scenes.Enter(bot, border);
        // A bot touching the border is turned back (x direction -1) instead of dying.
        Assert.Equal(-1, bot.GetComponent<PlayerMovementScript>().GetMovementDirection().x);
        Assert.False(bot.GetComponent<PlayerState>().isDead);

        GameObject[] pucks = Pucks();
        GameObject wall = GameObject.Find("Top");
        pucks[0].GetComponent<Rigidbody2D>().velocity = new Vector2(5, 0);
        // The puck at speed 5 survives hitting the Top wall, while the one at 3 is expected to be
        // destroyed. The limit lies between these speeds.
        Scenes.Hit(pucks[0], wall);
        pucks[1].GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
        Scenes.Hit(pucks[1], wall);
        GameObject line = new GameObject("DeathLine");
        line.AddComponent<Collider2D>();
        line.AddComponent<DeathLineTrigger>();
        Scenes.Enter(pucks[2], line);
        Engine.Frame();
        // The cast uses the engine's bool operator, which is false for destroyed objects: the slow
        // puck and the one that crossed the DeathLine are gone.
        Assert.Equal(new[] { true, false, false }, pucks.Take(3).Select(p => (bool)p));
    }

    [Fact]
    public void EndOfTheMatch()
    {
        PlayerSpawner spawner = Load("4Player");
        Timer timer = Find<Timer>();
        for (int i = 1; i < 4; i++)
        {
            spawner.players[i].GetComponent<PlayerState>().lives = 1;
            // With three of four players killed on their last life, one player is left and the
            // countdown starts at 3.
            spawner.players[i].GetComponent<PlayerState>().KillPlayer();
        }
        Assert.Equal(3, timer.countdown);
        Engine.Run(2);
        Assert.True(timer._text.enabled);
        // At 2 s the text shows "1.0", and by 3.1 s the countdown reaches 0.
        Assert.Equal("1.0", timer._text.text);
        Engine.Run(1.1f);
        Assert.Equal(0, timer.countdown);
        // At 0 the final scores (all "0") appear, the controls hide, pucks freeze as kinematic and
        // the puck spawner is removed.
        Assert.All(timer.playerScoreTexts, t => Assert.Equal("0", t.GetComponent<Text>().text));
        Assert.All(timer.playerScoreTexts, t => Assert.True(t.activeSelf));
        Assert.False(timer.controlCanvas1.activeSelf);
        Assert.All(Pucks(), p => Assert.True(p.GetComponent<Rigidbody2D>().isKinematic));
        Assert.False(GameObject.FindWithTag("PuckSpawner"));
        Assert.All(timer.endButtons, b => Assert.False(b.activeSelf));
        // The end buttons appear only about 2 s after the countdown ends.
        Engine.Run(2.1f);
        Assert.All(timer.endButtons, b => Assert.True(b.activeSelf));
    }

    [Fact]
    public void SoloSurvival()
    {
        PlayerSpawner spawner = Load("1Player");
        Engine.Run(8.2f);
        PlayerMovementScript bot = Find<BotController>().GetComponent<PlayerMovementScript>();
        // At 8.2 s the bot is moving but its paddle is still. The paddle starts spinning by 11.3
        // s.
        Assert.True(bot.isMoving);
        Rigidbody2D botPaddle = bot.rotatingObject.GetComponent<Rigidbody2D>();
        Assert.Equal(0, botPaddle.angularVelocity);
        Engine.Run(3.1f);
        Assert.NotEqual(0, botPaddle.angularVelocity);

        SurvivalTimer survival = Find<SurvivalTimer>();
        // The survival clock starts at about 6 s, so at 11.3 s about 11.3 - 6 = 5.3 s have been
        // counted.
        Assert.InRange(survival.timeSurvived, 5.2f, 5.4f);
        spawner.players[0].GetComponent<PlayerState>().lives = 1;
        spawner.players[0].GetComponent<PlayerState>().KillPlayer();
        Engine.Frame();
        Assert.False(survival.isCounting);
        // The text shows this run as 0:05 and the previous best as 0:00, while the pref already
        // holds the new best.
        Assert.Equal("Survival time: 0:05\nBest time: 0:00", GameObject.Find("SurvivalText").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal(survival.timeSurvived, PlayerPrefs.GetFloat("BestSurvivalTime"));
    }

    [Fact]
    public void Race()
    {
        PlayerSpawner spawner = Load("2Player", "Race");
        Transform camera = Find<Camera>().transform;
        Engine.Run(4.9f);
        // The camera stays at x = 0 until 4.9 s and has moved 0.1 to 1 unit by 5.4 s. The Top wall
        // follows the camera's x at height 5.5.
        Assert.Equal(0, camera.position.x);
        Engine.Run(0.5f);
        Assert.InRange(camera.position.x, 0.1f, 1);
        Transform top = GameObject.Find("Top").transform;
        Assert.Equal((camera.position.x, 5.5f), (top.position.x, top.position.y));

        OrbitFormationTriggerRace trigger = Find<OrbitFormationTriggerRace>();
        // Once both paddles reach the trigger, a second trigger appears 30 units further along x.
        Scenes.Enter(Scenes.Paddle(spawner.players[0]), trigger.gameObject);
        Scenes.Enter(Scenes.Paddle(spawner.players[1]), trigger.gameObject);
        OrbitFormationTriggerRace[] triggers = Object.FindObjectsOfType<OrbitFormationTriggerRace>();
        Assert.Equal(2, triggers.Length);
        Assert.Equal(trigger.transform.position.x + 30, triggers[1].transform.position.x);

        spawner.SetPlayerToRandomPosition(spawner.players[0]);
        // A random placement in the race still heads mostly to the right, with the x of the
        // direction between 0.7 and 1.
        Assert.InRange(spawner.players[0].GetComponent<PlayerMovementScript>().GetMovementDirection().x, 0.7f, 1);
    }

    [Fact]
    public void PauseAndTimeScale()
    {
        Load("2Player");
        TimeManager.instance.PauseGameNow();
        Engine.Run(0.5f);
        // Time scale stays 0 while paused.
        Assert.Equal(0, Time.timeScale);
        TimeManager.instance.UnpauseGameInOneSec();
        // The unpause lands between 0.9 s and 1.1 s although the time scale is 0 meanwhile, so the
        // one-second delay is expected to run on unscaled time.
        Engine.Run(0.9f);
        Assert.Equal(0, Time.timeScale);
        Engine.Run(0.2f);
        Assert.Equal(1, Time.timeScale);

        SetTimeScale setTimeScale = new GameObject("TimeScale").AddComponent<SetTimeScale>();
        setTimeScale.SetTimeScaleNow(0.5f);
        Assert.Equal(0.5f, Time.timeScale);
        TimeManager.instance.PauseGameNow();
        // A delayed SetTimeScale ends the pause: 0 until the delay ends, then 0.25.
        setTimeScale.SetTimeScaleInOneSec(0.25f);
        Engine.Run(0.9f);
        Assert.Equal(0, Time.timeScale);
        Engine.Run(0.2f);
        Assert.Equal(0.25f, Time.timeScale);
    }

    [Fact]
    public void Effects()
    {
        Load("2Player");
        Engine.Run(2.1f);
        // No hit effect exists yet at 2.1 s.
        Assert.Null(GameObject.Find("Effect(Clone)"));
        Scenes.Hit(Pucks()[0], GameObject.Find("Left"));
        // A puck hitting the Left wall spawns a clone of the effect at the wall's position with a
        // non-identity rotation. The clone is destroyed within 2.1 s.
        GameObject effect = GameObject.Find("Effect(Clone)");
        Assert.Equal(GameObject.Find("Left").transform.position, effect.transform.position);
        Assert.NotEqual(Quaternion.identity, effect.transform.rotation);
        Engine.Run(2.1f);
        Assert.True(effect == null);
        GameObject tilted = new GameObject("Tilted");
        // The object is inactive while its component is added and configured, so randomizeX is
        // already false when it becomes active. With x left alone, the 30-degree tilt survives.
        tilted.SetActive(false);
        tilted.transform.rotation = Quaternion.Euler(30, 0, 0);
        tilted.AddComponent<RandomizeStartRotation>().randomizeX = false;
        tilted.SetActive(true);
        Assert.Equal(30, tilted.transform.rotation.eulerAngles.x, 2);

        Puck puck = Pucks()[0].GetComponent<Puck>();
        puck.AddParticleTime();
        Engine.Frame();
        // After AddParticleTime and a frame, the trail is drawn on the "Projectile" sorting layer.
        Assert.Equal("Projectile", puck.myParticles.GetComponent<TrailRenderer>().sortingLayerName);

        RandomDisableOnStart stays = new GameObject("Stays").AddComponent<RandomDisableOnStart>();
        // Chances of 100 and -1 make the outcome independent of the random roll, so one object is
        // expected to stay and the other to be disabled.
        stays.chanceToStay = 100;
        RandomDisableOnStart goes = new GameObject("Goes").AddComponent<RandomDisableOnStart>();
        goes.chanceToStay = -1;
        GameObject parent = new GameObject("Parent");
        GameObject child = new GameObject("Child");
        child.transform.parent = parent.transform;
        child.transform.position = new Vector3(1, 1, 0);
        // The child starts away from its parent at (1, 1). keepSettingPosition makes it snap to
        // the parent again after both are moved.
        child.AddComponent<SetPositionToParent>().keepSettingPosition = true;
        new GameObject("Wipe").AddComponent<DebugDeletePlayerPrefs>();
        Engine.Frame();
        Assert.Equal((true, false), (stays.gameObject.activeSelf, goes.gameObject.activeSelf));
        Assert.Equal(parent.transform.position, child.transform.position);
        parent.transform.position = new Vector3(3, 2, 0);
        child.transform.position = Vector3.zero;
        Engine.Frame();
        Assert.Equal(parent.transform.position, child.transform.position);
        // The wipe object clears all prefs on its first frame, so even GameType is gone.
        Assert.False(PlayerPrefs.HasKey("GameType"));
    }
}
