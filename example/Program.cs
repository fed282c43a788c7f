/*
 * Plays one match from the command line: it checks the game type, builds and taps the main menu
 * through Scenes, loads the level, then steps frames with Engine and prints the countdown, the
 * scores after each contact, the clock and the end screen. Contacts come from Scenes.Hit and
 * Scenes.Enter in place of physics. Each step finds objects that the steps before created or
 * activated, so the steps must keep their order.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Starts the game as Unity would: the main menu, the toggles of the given game type and the Arena
// tapped, Play, then the match with the contacts that the physics would report.
string[] gameTypes = { "1Player", "2Player", "3Player", "4Player", "2vs2" };
string gameType = args.Length > 0 ? args[0] : "2Player";
// An unknown type ends the run with exit code 1 before any scene is built.
if (!gameTypes.Contains(gameType))
{
    Console.Error.WriteLine("Unknown game type '" + gameType + "'. Game types: " + string.Join(", ", gameTypes));
    return 1;
}

Scenes.Register();
SceneManager.LoadScene("MainMenu");
// This frame runs Start on the menu scripts before any toggle is tapped.
Engine.Frame();
// For 2vs2 the 4Player toggle is tapped first, then, after a frame, the 2vs2 toggle in the Modes
// group; Tap ignores a toggle that is not interactable.
Scenes.Tap(GameObject.Find(gameType == "2vs2" ? "4Player" : gameType));
Engine.Frame();
if (gameType == "2vs2") Scenes.Tap(GameObject.Find("2vs2"));
Scenes.Tap(GameObject.Find("Arena"));
UnityEngine.Object.FindObjectOfType<LoadCurrentGameType>().LoadLevelNow();
Console.WriteLine("Screen: " + SceneManager.GetActiveScene().name + ", game type " + PlayerPrefs.GetString("GameType"));

StartTimer startTimer = UnityEngine.Object.FindObjectOfType<StartTimer>();
GameObject[] countdown = { startTimer._initialCooldownObject, startTimer._readyCooldownObject, startTimer._setCooldownObject, startTimer._goCooldownObject };
string shown = null;
// 300 frames of 0.02 s make 6 s; a name is printed only when the first active countdown object
// differs from the frame before.
for (int frame = 0; frame < 300; frame++)
{
    Engine.Frame();
    string now = countdown.FirstOrDefault(o => o.activeSelf)?.name;
    if (now != null && now != shown) Console.WriteLine("Screen: " + now);
    shown = now;
}

PlayerSpawner spawner = UnityEngine.Object.FindObjectOfType<PlayerSpawner>();
ScoreCounter scores = UnityEngine.Object.FindObjectOfType<ScoreCounter>();
GameObject[] players = spawner.players.Where(p => p.activeSelf).ToArray();
Console.WriteLine("Players in: " + string.Join(", ", players.Select(p => p.name)));
void PrintScores(string what) => Console.WriteLine(what + " -> scores " + string.Join(" ", Enumerable.Range(0, 4).Select(scores.GetScoreFromPlayer)));

GameObject FreePuck()
{
    // Pucks in a goal are held and new ones lie still until pushed; a moving one comes in time.
    GameObject puck;
    // Frames run until some puck is out of a goal and moving; if several qualify, the first one
    // the tag search returns is used.
    while ((puck = GameObject.FindGameObjectsWithTag("Puck").FirstOrDefault(p => !p.GetComponent<PuckInGoalScript>().IsInGoal() && p.GetComponent<Rigidbody2D>().velocity.magnitude > 0)) == null)
        Engine.Frame();
    return puck;
}

// In 1Player a bot takes the pucks; it comes 6 s into the match.
if (gameType == "1Player") Engine.Run(4);
GameObject attacker = gameType == "1Player" ? UnityEngine.Object.FindObjectOfType<BotController>().gameObject : players[0];
// Those to be scored on are the human player in 1Player, team two (player number 2) in 2vs2, and
// otherwise every active player but the first.
GameObject[] victims = gameType == "1Player" ? players
    : gameType == "2vs2" ? players.Where(p => p.GetComponent<PlayerState>().playerNumber == 2).ToArray()
    : players.Skip(1).ToArray();

GameObject first = FreePuck();
Scenes.Hit(Scenes.Paddle(players[0]), first);
PrintScores(players[0].name + "'s paddle takes a puck");
Scenes.Enter(first, Scenes.Goal(players[0]));
PrintScores("The puck enters " + players[0].name + "'s goal");
foreach (GameObject victim in victims)
{
    PlayerState state = victim.GetComponent<PlayerState>();
    while (!state.isDead)
    {
        GameObject puck = FreePuck();
        Scenes.Hit(Scenes.Paddle(attacker), puck);
        PrintScores(attacker.name + "'s paddle takes a puck");
        Scenes.Enter(puck, Scenes.Goal(victim));
        Console.WriteLine("The puck enters " + victim.name + "'s goal: " + victim.name + " has " + Math.Max(state.lives, 0) + " lives left");
        Engine.Run(1.5f);
    }
}

Timer timer = UnityEngine.Object.FindObjectOfType<Timer>();
string clock = null;
while (!timer.endButtons.All(b => b.activeSelf))
{
    Engine.Frame();
    // Only a shown clock whose text changed and ends in .0 is printed, so frames that repeat the
    // same text print nothing.
    if (timer._text.enabled && timer._text.text != clock && timer._text.text.EndsWith(".0")) Console.WriteLine("Clock: " + timer._text.text);
    clock = timer._text.text;
}
Console.WriteLine("Match over. Score texts: " + string.Join(" ", timer.playerScoreTexts.Where(t => t.activeSelf).Select(t => t.GetComponent<Text>().text)));
Console.WriteLine("Buttons: " + string.Join(", ", timer.endButtons.Select(b => b.name)));
return 0;
