/*
 * Tests the match rules at scene level. The World base constructor resets the engine and registers
 * the scenes before each test. Each test either loads a match scene for a game type or builds
 * objects by hand. It then drives components directly or through the Scenes helpers and engine
 * frames, and asserts on scores, lives, puck states and timers.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class RuleTests : World
{
    [Theory]
    [InlineData("1Player", new[] { 0 }, 0f)]
    [InlineData("2Player", new[] { 0 }, 3f)]
    [InlineData("4Player", new[] { 1, 2, 3 }, 10f)]
    [InlineData("2vs2", new[] { 0, 2 }, 3f)]
    [InlineData("2vs2", new[] { 1, 3 }, 60f)]
    public void CheckFinalTimer_SetsTheCountdownByGameTypeAndScore(string gameType, int[] killed, float countdown)
    {
        // Load has already run two frames, so the players that the spawner switches on are live
        // before they are killed here.
        PlayerSpawner spawner = Load(gameType);
        // Player 2 (team two in 2vs2) leads by one.
        Find<ScoreCounter>().p2Score = 1;
        foreach (int i in killed)
        {
            // Lives are set to one first, so the single KillPlayer call is the player's last.
            spawner.players[i].GetComponent<PlayerState>().lives = 1;
            spawner.players[i].GetComponent<PlayerState>().KillPlayer();
        }
        Timer timer = Find<Timer>();
        Assert.True(timer.countdownActivated);
        // Expected rows: a lone player dying gives 0, the trailing player in 2Player gives 3,
        // three deaths in 4Player give 10. In 2vs2, losing the trailing team (0, 2) gives 3 and
        // losing the leading team (1, 3) gives 60.
        Assert.Equal(countdown, timer.countdown);
    }

    [Fact]
    public void PuckInGoalScript_HeldPucksStayLockedAndFullGoalsHoldNoMore()
    {
        PlayerSpawner spawner = Load("2Player");
        ScoreCounter score = Find<ScoreCounter>();
        GameObject[] pucks = Pucks();
        PuckInGoalScript held = pucks[0].GetComponent<PuckInGoalScript>();
        GameObject goal = Scenes.Goal(spawner.players[0]);
        // Entering player one's goal scores for p1 and marks the puck as held.
        Scenes.Enter(pucks[0], goal);
        Assert.Equal(1, score.p1Score);
        Assert.True(held.IsInGoal());

        // None of these may change a held puck: a second goal, a paddle hit or a forced state
        // change. Scores stay 1-0, player two keeps 2 lives and the state stays one.
        Scenes.Enter(pucks[0], Scenes.Goal(spawner.players[1]));
        Scenes.Hit(Scenes.Paddle(spawner.players[1]), pucks[0]);
        held.SetPuckState(PuckInGoalScript.puckState.two);
        Assert.Equal((1, 0), (score.p1Score, score.p2Score));
        Assert.Equal(2, spawner.players[1].GetComponent<PlayerState>().lives);
        Assert.Equal(PuckInGoalScript.puckState.one, held.GetPuckState());

        // A second puck in the same, now full, goal neither scores nor becomes held.
        Scenes.Enter(pucks[1], goal);
        Assert.Equal(1, score.p1Score);
        Assert.False(pucks[1].GetComponent<PuckInGoalScript>().IsInGoal());
    }

    [Fact]
    public void Bots_ClaimPucksWithoutScoringAndDieOutsideTheCount()
    {
        PlayerSpawner spawner = Load("2Player");
        GameObject bot = Bot(spawner);
        GameObject[] pucks = Pucks();
        // A bot's goal claims the puck with the bot state, and player slot 4 gains no score.
        Scenes.Enter(pucks[0], Scenes.Goal(bot));
        Assert.Equal(PuckInGoalScript.puckState.bot, pucks[0].GetComponent<PuckInGoalScript>().GetPuckState());
        Assert.True(pucks[0].GetComponent<PuckInGoalScript>().IsInGoal());
        Assert.Equal(0, Find<ScoreCounter>().GetScoreFromPlayer(4));

        // A puck last hit by player two's paddle that enters the bot's goal kills the bot.
        Scenes.Hit(Scenes.Paddle(spawner.players[1]), pucks[1]);
        Scenes.Enter(pucks[1], Scenes.Goal(bot));
        Assert.True(bot.GetComponent<PlayerState>().isDead);

        PlayerState other = Bot(spawner).GetComponent<PlayerState>();
        other.KillPlayer();
        // A directly killed bot is dead with a life left, and it starts no countdown.
        Assert.Equal((true, 1), (other.isDead, other.lives));
        Assert.False(Find<Timer>().countdownActivated);
    }

    [Fact]
    public void DecreasePlayerScore_TakesNothingFromDeadPlayers()
    {
        Load("2Player");
        ScoreCounter score = Find<ScoreCounter>();
        score.playerStates[1].isDead = true;
        score.DecreasePlayerScore(PuckInGoalScript.puckState.two, 1);
        score.DecreasePlayerScore(PuckInGoalScript.puckState.one, 1);
        // The dead player two loses nothing, while player one may drop below zero.
        Assert.Equal((-1, 0), (score.p1Score, score.p2Score));
    }

    [Fact]
    public void PuckSpawner_SpawnsAwayFromPlayersOrGivesUp()
    {
        // The player sits at the origin, and spawned pucks must keep at least 6 units from it.
        GameObject player = new GameObject("Player") { tag = "Player" };
        PuckSpawner spawner = new GameObject("Spawner").AddComponent<PuckSpawner>();
        spawner.puckPrefab = Engine.Prefab("Puck");
        spawner.puckPrefab.tag = "Puck";
        (spawner.minX, spawner.maxX, spawner.minY, spawner.maxY) = (-4, 4, -4, 4);
        // Every point within ±4 lies closer than 6, so no puck may spawn.
        spawner.TryToSpawnNewRandomPuck(true);
        Assert.Empty(Pucks());

        (spawner.minX, spawner.maxX) = (-30, 30);
        for (int i = 0; i < 20; i++) spawner.TryToSpawnNewRandomPuck(true);
        Assert.Equal(20, Pucks().Length);
        Assert.All(Pucks(), p => Assert.True(Vector3.Distance(p.transform.position, player.transform.position) >= 6));
    }

    [Fact]
    public void SurvivalTimer_KeepsABetterBestTime()
    {
        SurvivalTimer survival = new GameObject("Survival").AddComponent<SurvivalTimer>();
        TextMeshProUGUI text = survival.gameObject.AddComponent<TextMeshProUGUI>();
        // The text mesh is private, so it is set through the engine helper.
        Engine.SetField(survival, "myTextMesh", text);
        PlayerPrefs.SetFloat("BestSurvivalTime", 125.7f);
        survival.timeSurvived = 61;
        survival.SetTimeText();
        // 61 s reads 1:01, and 125.7 s reads 2:05 because the fraction is dropped.
        Assert.Equal("Survival time: 1:01\nBest time: 2:05", text.text);
        // 61 is not better than 125.7, so the stored best time stays.
        Assert.Equal(125.7f, PlayerPrefs.GetFloat("BestSurvivalTime"));
    }

    [Fact]
    public void Timer_ShowsOnlyTheLastSecondsAndEndsOnce()
    {
        PlayerSpawner spawner = Load("2Player");
        Timer timer = Find<Timer>();
        timer.ActivateCountdown();
        Engine.Frame();
        // Right after activation the countdown is far from zero, so its text stays hidden.
        Assert.False(timer._text.enabled);
        timer.SetCountdown(0);
        Engine.Frame();
        Assert.Equal(1, spawner.players[0].GetComponent<PlayerState>().lives);
        Engine.Run(1);
        // A further second of frames must not take another life, which shows the end fires once.
        Assert.Equal(1, spawner.players[0].GetComponent<PlayerState>().lives);
    }
}
