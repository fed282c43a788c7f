/*
 * Sets up and closes a match according to the "GameType" string in PlayerPrefs. Start scatters the
 * pucks away from the players and activates the players, controls and hints for that type, or
 * swaps in the 2vs2 player set. In Race mode it also holds the camera still for five seconds.
 * During play, ReducePlayerCount lowers playersLeft, and CheckFinalTimer uses that count, the
 * surviving players and the scores from the object named "_ScoreCounter" to choose the countdown
 * for the Timer on the object named "_Timer". The remaining public methods freeze, disable or kill
 * players and pucks in bulk.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerSpawner : MonoBehaviour
{
    /// <summary>
    /// Defaults to "2Player" when the pref is unset. Any value other than 1Player, 2Player,
    /// 3Player, 4Player or 2vs2 activates no players.
    /// </summary>
    private string gameType;

    public BehaviourMove cameraMovement;
    
    public GameObject[] players;
    /// <summary>
    /// Copied slot by slot into players in 2vs2 games, so it needs at least as many entries as
    /// players.
    /// </summary>
    public GameObject[] players2vs2;
    public GameObject[] controlls;
    public GameObject[] hints;
    public GameObject controlCanvas;
    public GameObject controlCanvas2vs2;
    public GameObject hints1to4;
    public GameObject hints2vs2;
    /// <summary>
    /// Only 1Player games turn these on, through WaitAndActivateBotSpawner.
    /// </summary>
    public GameObject[] singlePlayerBotSpawners;
    /// <summary>
    /// Count of players still in the match: lowered by ReducePlayerCount and tested in
    /// CheckFinalTimer.
    /// </summary>
    private int playersLeft = 4;

    // Start is called before the first frame update
    void Start()
    {
        gameType = PlayerPrefs.GetString("GameType", "2Player");
        // Pucks are placed before DeactivateExcessPlayers swaps in the 2vs2 players, so the
        // distance check always uses the players array as it was assigned in the scene.
        SetPucksToStartPositions();
        DeactivateExcessPlayers();
        if (GameModeManager.currentGameMode == GameModeManager.GameMode.Race)
        {
            StartCoroutine(WaitAndActivateCameraMovement());
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    // make it possible to wait with camera movement
    IEnumerator WaitAndActivateCameraMovement()
    {
        // Disabling the BehaviourMove component stops its Update, so the camera stays put for five
        // scaled seconds.
        cameraMovement.enabled = false;
        yield return new WaitForSeconds(5);
        cameraMovement.enabled = true;
    }

    void SetPlayersToStartPositions()
    {
        float x;
        float y;

        for (int i = 0; i < players.Length; i++)
        {
            // Offsets are relative to this spawner: up to 6 units horizontally and 3 vertically,
            // always at z 0.
            x = Random.Range(-6f, 6f);
            y = Random.Range(-3f, 3f);

            x = transform.position.x + x;
            y = transform.position.y + y;

            players[i].transform.position = new Vector3(x, y, 0);
        }
    }

    public void SetPlayerToRandomPosition(GameObject pl)
    {
        float x;
        float y;

        x = Random.Range(-6f, 6f);
        y = Random.Range(-3f, 3f);

        x = transform.position.x + x;
        y = transform.position.y + y;

        pl.transform.position = new Vector3(x, y, 0);

        // Reads the "LevelToLoad" pref rather than GameModeManager.currentGameMode. In Race the x
        // component is 0.7 to 1, so the direction has positive x; otherwise both components range
        // from -1 to 1.
        if (PlayerPrefs.GetString("LevelToLoad") == "Race")
        {
            pl.GetComponent<PlayerMovementScript>().SetMovementDirection(new Vector3(Random.Range(0.7f, 1f), Random.Range(-1f, 1f), 0));
        }
        else
        {
            pl.GetComponent<PlayerMovementScript>().SetMovementDirection(new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0));
        }
    }

    void SetPucksToStartPositions()
    {
        // Only pucks that are active when Start runs are found by tag.
        GameObject[] pucks = GameObject.FindGameObjectsWithTag("Puck");

        for (int i = 0; i < pucks.Length; i++)
        {
            bool positionIsOccupied = false;

            do
            {
                positionIsOccupied = false;
                // Unlike player placement, puck points are taken around the world origin in a 20
                // by 10 area.
                float x = Random.Range(-10f, 10f);
                float y = Random.Range(-5f, 5f);

                Vector3 pos = new Vector3(x, y, 0);
                for (int j = 0; j < players.Length; j++)
                {
                    // A point is retried until it is at least 6 units from every entry in players,
                    // active or not.
                    if (Vector3.Distance(pos, players[j].transform.position) < 6f)
                    {
                        positionIsOccupied = true;
                    }
                }

                if (!positionIsOccupied)
                {
                    pucks[i].transform.position = new Vector3(x, y, 0);
                }
            } while (positionIsOccupied);
        }
    }

    /// <summary>
    /// Waits six scaled seconds, then turns on every bot spawner object.
    /// </summary>
    IEnumerator WaitAndActivateBotSpawner()
    {
        yield return new WaitForSeconds(6);

        for (int i = 0; i < singlePlayerBotSpawners.Length; i++)
        {
            singlePlayerBotSpawners[i].SetActive(true);
        }
    }

    void DeactivateExcessPlayers()
    {
        Debug.Log(gameType);

        // Each block below only activates objects; slots the mode doesn't use keep whatever active
        // state the scene gave them.
        if (gameType == "1Player")
        {
            players[0].SetActive(true);

            controlls[0].SetActive(true);

            hints[0].SetActive(true);

            // playersLeft is left at its initial 4 in this mode.
            StartCoroutine(WaitAndActivateBotSpawner());
        }
        if (gameType == "2Player")
        {
            players[0].SetActive(true);
            players[1].SetActive(true);

            controlls[0].SetActive(true);
            controlls[1].SetActive(true);

            hints[0].SetActive(true);
            hints[1].SetActive(true);

            playersLeft = 2;
        }

        if (gameType == "3Player")
        {
            players[0].SetActive(true);
            players[1].SetActive(true);
            players[2].SetActive(true);

            controlls[0].SetActive(true);
            controlls[1].SetActive(true);
            controlls[2].SetActive(true);

            hints[0].SetActive(true);
            hints[1].SetActive(true);
            hints[2].SetActive(true);

            playersLeft = 3;
        }

        if (gameType == "4Player")
        {
            players[0].SetActive(true);
            players[1].SetActive(true);
            players[2].SetActive(true);
            players[3].SetActive(true);

            controlls[0].SetActive(true);
            controlls[1].SetActive(true);
            controlls[2].SetActive(true);
            controlls[3].SetActive(true);

            hints[0].SetActive(true);
            hints[1].SetActive(true);
            hints[2].SetActive(true);
            hints[3].SetActive(true);

            playersLeft = 4;
        }

        // playersLeft also stays at 4 here; CheckFinalTimer's team branch acts once it drops to 2
        // or 1.
        if (gameType == "2vs2")
        {

            // deaktivieren des alten control canvases
            controlCanvas.SetActive(false);
            hints1to4.SetActive(false);

            // austausch der player gegen die 2vs2-player
            for (int i = 0; i < players.Length; i++)
            {
                // After this swap, every other method in this class works on the 2vs2 objects.
                players[i].SetActive(false);
                players[i] = players2vs2[i];
                players[i].SetActive(true);
            }
        }
        else
        {
            // löschen des control canvases, wenn es ein 1-4 player modus ist
            controlCanvas2vs2.SetActive(false);
            hints2vs2.SetActive(false);
        }
    }

    public void DeactivateAllControllers()
    {
        for (int i = 0; i < controlls.Length; i++)
        {
            controlls[i].SetActive(false);
        }
    }

    public void SetPlayersToKinematic()
    {
        for (int i = 0; i < players.Length; i++)
        {
            // Freezes the first Rigidbody2D found on the player or its children, and stops the
            // movement script's per-frame logic.
            players[i].GetComponentInChildren<Rigidbody2D>().isKinematic = true;
            players[i].GetComponent<PlayerMovementScript>().enabled = false;
        }
    }

    public void KillAllPlayers()
    {
        for (int i = 0; i < players.Length; i++)
        {
            // Calls KillPlayer on every entry, including inactive ones.
            players[i].GetComponent<PlayerState>().KillPlayer();
        }
    }

    public void SetPucksToKinematic()
    {
        GameObject[] pucks = GameObject.FindGameObjectsWithTag("Puck");

        for (int i = 0; i < pucks.Length; i++)
        {
            pucks[i].GetComponent<Rigidbody2D>().isKinematic = true;
        }
    }

    /// <summary>
    /// Has no lower bound; if it is called more times than there are players, the count goes below
    /// zero and the 0 and 1 checks in CheckFinalTimer no longer match.
    /// </summary>
    public void ReducePlayerCount()
    {
        playersLeft--;
    }

    /// <summary>
    /// Uses playersLeft as it currently stands, so a death counts here only after ReducePlayerCount
    /// has run.
    /// </summary>
    public void CheckFinalTimer()
    {
        // 1player game check (when player goes down, end game)
        if (gameType == "1Player")
        {
            // With one human player, any call starts the countdown at 0.
            GameObject.Find("_Timer").GetComponent<Timer>().ActivateCountdown();
            GameObject.Find("_Timer").GetComponent<Timer>().SetCountdown(0);
        }

        // 1Player games also reach this branch. Because playersLeft starts at 4 in that mode, it
        // reaches 1 only after three reductions.
        if (gameType != "2vs2")
        {
            // Example: in a 3Player match after two reductions, playersLeft is 1; the loop finds
            // the survivor's index, and LastPlayerCheckTimer compares that player's score.
            if (playersLeft == 1)
            {
                // Stays 0 if no active living player is found, so player 1's score is used.
                int playerIndex = 0;

                for (int i = 0; i < players.Length; i++)
                {
                    // Keeps the highest index among the players in the match still alive.
                    if (players[i].activeSelf && !players[i].GetComponent<PlayerState>().isDead)
                    {
                        playerIndex = i;
                    }
                }

                LastPlayerCheckTimer(playerIndex);
            }

            if (playersLeft == 0)
            {
                GameObject.Find("_Timer").GetComponent<Timer>().ActivateCountdown();
                GameObject.Find("_Timer").GetComponent<Timer>().SetCountdown(0);
            }
        }

        else
        {
            if (playersLeft == 2)
            {
                int teamOneAlive = 0;
                int teamTwoAlive = 0;

                for (int i = 0; i < players.Length; i++)
                {
                    // activeSelf isn't checked here because every swapped-in 2vs2 player was
                    // activated. playerNumber 1 counts as team one; any other number counts as
                    // team two.
                    if (!players[i].GetComponent<PlayerState>().isDead)
                    {
                        if (players[i].GetComponent<PlayerState>().playerNumber == 1)
                        {
                            teamOneAlive++;
                        }
                        else
                        {
                            teamTwoAlive++;
                        }
                    }
                }

                // If nobody is alive, both counts are 0 and both timer methods run one after the
                // other.
                if (teamOneAlive == 0 || teamTwoAlive == 0)
                {
                    if (teamTwoAlive == 0)
                    {
                        TeamOneAliveCheckTimer();
                    }

                    if (teamOneAlive == 0)
                    {
                        TeamTwoAliveCheckTimer();
                    }
                }
            }

            if (playersLeft == 1)
            {
                // -1 means no survivor was found; the else branch below then treats that case as a
                // team two win.
                int teamAlive = -1;

                for (int i = 0; i < players.Length; i++)
                {
                    if (!players[i].GetComponent<PlayerState>().isDead)
                    {
                        // Takes the playerNumber of the last living entry in array order.
                        teamAlive = players[i].GetComponent<PlayerState>().playerNumber;
                    }
                }

                if (teamAlive == 1)
                {
                    TeamOneAliveCheckTimer();
                }
                else
                {
                    TeamTwoAliveCheckTimer();
                }
            }
        }
    }

    /// <summary>
    /// Compares the survivor with all four score slots, including slots for players not in this
    /// match. A tie doesn't count as behind, so it still gets the 3-second countdown.
    /// </summary>
    private void LastPlayerCheckTimer(int playerIndex)
    {
        bool lastPlayerHasBestScore = true;

        ScoreCounter scoreCounter = GameObject.Find("_ScoreCounter").GetComponent<ScoreCounter>();
        for (int i = 0; i < 4; i++)
        {
            if (i != playerIndex)
            {
                if (scoreCounter.GetScoreFromPlayer(playerIndex) < scoreCounter.GetScoreFromPlayer(i))
                {
                    lastPlayerHasBestScore = false;
                }
            }
        }

        // check scoreboard and end game if last player has highest score
        if (lastPlayerHasBestScore)
        {
            GameObject.Find("_Timer").GetComponent<Timer>().ActivateCountdown();
            GameObject.Find("_Timer").GetComponent<Timer>().SetCountdown(3f);
        }
        // wait 10 secs if last player is hes behind in score
        else
        {
            GameObject.Find("_Timer").GetComponent<Timer>().ActivateCountdown();
            GameObject.Find("_Timer").GetComponent<Timer>().SetCountdown(10);
        }
    }

    private int GetTeamOneScore()
    {
        ScoreCounter scoreCounter = GameObject.Find("_ScoreCounter").GetComponent<ScoreCounter>();

        // Team one is players 1 and 3; GetTeamTwoScore sums players 2 and 4.
        return scoreCounter.GetPlayer1Score() + scoreCounter.GetPlayer3Score();
    }
    private int GetTeamTwoScore()
    {
        ScoreCounter scoreCounter = GameObject.Find("_ScoreCounter").GetComponent<ScoreCounter>();

        return scoreCounter.GetPlayer2Score() + scoreCounter.GetPlayer4Score();
    }

    private void TeamOneAliveCheckTimer()
    {
        // check scoreboard and end game if last player has highest score
        if (GetTeamOneScore() > GetTeamTwoScore())
        {
            GameObject.Find("_Timer").GetComponent<Timer>().ActivateCountdown();
            GameObject.Find("_Timer").GetComponent<Timer>().SetCountdown(3f);
        }
        else
        {
            // A tied or trailing score starts the countdown without calling SetCountdown.
            GameObject.Find("_Timer").GetComponent<Timer>().ActivateCountdown();
        }
    }
    private void TeamTwoAliveCheckTimer()
    {
        // check scoreboard and end game if last player has highest score
        if (GetTeamTwoScore() > GetTeamOneScore())
        {
            GameObject.Find("_Timer").GetComponent<Timer>().ActivateCountdown();
            GameObject.Find("_Timer").GetComponent<Timer>().SetCountdown(3f);
        }
        else
        {
            // Same as team one: a tie or trailing score activates the countdown but sets no new
            // length.
            GameObject.Find("_Timer").GetComponent<Timer>().ActivateCountdown();
        }
    }
}
