/*
 * Runs the match clock. Once ActivateCountdown is called, Update subtracts frame time from
 * countdown and shows the remaining time only in the last seconds. When the time drops below zero,
 * the match ends: the score texts for the current GameType appear, players, bots, pucks and puck
 * spawners are stopped, and the end buttons appear two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{

    bool endReached = false;
    public bool countdownActivated;
    public float countdown = 60.0f;
    public Text _text;
    public GameObject[] playerScoreTexts;
    public GameObject[] endButtons;
    public GameObject controlCanvas1;
    public GameObject controlCanvas2;

    // Use this for initialization
    void Start()
    {
        _text.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // endReached makes the ending run only once; after that, Update returns at once.
        if (endReached) return;

        if (countdownActivated)
        {
            countdown -= Time.deltaTime;
            // The text appears once less than 9.9 seconds remain and shows one rounded decimal, so
            // 9.87 is shown as 9.9.
            if (countdown < 9.9)
            {
                _text.enabled = true;
                _text.text = countdown.ToString("F1");
            }


            // countdown = END OF GAME
            if (countdown < 0)
            {
                countdown = 0;
                ShowPlayerScores();
                GameObject.Find("_PlayerSpawner").GetComponent<PlayerSpawner>().
                    DeactivateAllControllers();
                GameObject.Find("_PlayerSpawner").GetComponent<PlayerSpawner>().
                    KillAllPlayers();
                GameObject.Find("_PlayerSpawner").GetComponent<PlayerSpawner>().
                    SetPucksToKinematic();
                // FindGameObjectsWithTag finds only active objects, so this turns off every puck
                // spawner that is still active.
                GameObject[] spawners = GameObject.FindGameObjectsWithTag("PuckSpawner");
                for (int i = 0; i < spawners.Length; i++)
                {
                    spawners[i].SetActive(false);
                }
                PlayerState[] botPlayerState = FindObjectsOfType<PlayerState>();
                for (int i = 0; i < botPlayerState.Length; i++)
                {
                    botPlayerState[i].KillBot();
                }
                endReached = true;
                // The end buttons appear 2 seconds of scaled time after the match ends.
                StartCoroutine(WaitAndEnableButtons());
            }
        }
    }

    public void ActivateCountdown()
    {
        countdownActivated = true;
    }

    public void SetCountdown(float value)
    {
        countdown = value;
    }

    void ShowPlayerScores()
    {
        GameObject scoreCounter = GameObject.Find("_ScoreCounter");
        string gameType = PlayerPrefs.GetString("GameType");

        // Each game type shows one score text per side: 1, 2, 3 or 4, and 2 for 2vs2. 1Player also
        // stops the SurvivalTimer and fills in its time text. A GameType not listed here shows no
        // score text.
        if (gameType == "1Player")
        {
            playerScoreTexts[0].SetActive(true);
            FindObjectOfType<SurvivalTimer>().isCounting = false;
            FindObjectOfType<SurvivalTimer>().SetTimeText();
        }
        else if (gameType == "2Player")
        {
            playerScoreTexts[0].SetActive(true);
            playerScoreTexts[1].SetActive(true);
        }
        else if (gameType == "3Player")
        {
            playerScoreTexts[0].SetActive(true);
            playerScoreTexts[1].SetActive(true);
            playerScoreTexts[2].SetActive(true);
        }
        else if (gameType == "4Player")
        {
            playerScoreTexts[0].SetActive(true);
            playerScoreTexts[1].SetActive(true);
            playerScoreTexts[2].SetActive(true);
            playerScoreTexts[3].SetActive(true);
        }
        else if (gameType == "2vs2")
        {
            playerScoreTexts[0].SetActive(true);
            playerScoreTexts[1].SetActive(true);
        }

        // All four texts are filled whatever the game type, so playerScoreTexts must hold at least
        // four entries; the texts not shown simply stay inactive.
        playerScoreTexts[0].GetComponent<Text>().text = scoreCounter.GetComponent<ScoreCounter>().GetPlayer1Score().ToString();
        playerScoreTexts[1].GetComponent<Text>().text = scoreCounter.GetComponent<ScoreCounter>().GetPlayer2Score().ToString();
        playerScoreTexts[2].GetComponent<Text>().text = scoreCounter.GetComponent<ScoreCounter>().GetPlayer3Score().ToString();
        playerScoreTexts[3].GetComponent<Text>().text = scoreCounter.GetComponent<ScoreCounter>().GetPlayer4Score().ToString();

        controlCanvas1.SetActive(false);
        controlCanvas2.SetActive(false);
    }

    IEnumerator WaitAndEnableButtons()
    {
        yield return new WaitForSeconds(2.0f);
        for (int i = 0; i < endButtons.Length; i++)
        {
            endButtons[i].SetActive(true);
        }
    }
}
