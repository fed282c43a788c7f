/*
 * Holds the four players' scores in public fields. They change through per-player increase methods
 * or through methods keyed by PuckInGoalScript.puckState, and they are read through per-player
 * getters or by zero-based index. DecreasePlayerScore skips players whose PlayerState is dead,
 * while increases always apply. Scores have no floor and can go negative.
 */
using UnityEngine;

public class ScoreCounter : MonoBehaviour
{
    public int p1Score;
    public int p2Score;
    public int p3Score;
    public int p4Score;

    /// <summary>
    /// Entries 0 to 3 belong to players 1 to 4. DecreasePlayerScore reads only the entry for the
    /// state it is given.
    /// </summary>
    public PlayerState[] playerStates;

    // Start is called before the first frame update
    void Start()
    {
    }

    public void IncreasePlayer1Score(int value)
    {
        p1Score += value;
    }

    public void IncreasePlayer2Score(int value)
    {
        p2Score += value;
    }

    public void IncreasePlayer3Score(int value)
    {
        p3Score += value;
    }

    public void IncreasePlayer4Score(int value)
    {
        p4Score += value;
    }

    /// <summary>
    /// Any puckState other than one to four leaves every score unchanged.
    /// </summary>
    public void IncreasePlayerScore(PuckInGoalScript.puckState state, int value)
    {
        if (state == PuckInGoalScript.puckState.one)
        {
            p1Score += value;
        }
        if (state == PuckInGoalScript.puckState.two)
        {
            p2Score += value;
        }
        if (state == PuckInGoalScript.puckState.three)
        {
            p3Score += value;
        }
        if (state == PuckInGoalScript.puckState.four)
        {
            p4Score += value;
        }
    }

    public void DecreasePlayerScore(PuckInGoalScript.puckState state, int value)
    {
        // The state check comes first, so playerStates is indexed only for the matching player.
        if (state == PuckInGoalScript.puckState.one && !playerStates[0].isDead)
        {
            p1Score -= value;
        }
        if (state == PuckInGoalScript.puckState.two && !playerStates[1].isDead)
        {
            p2Score -= value;
        }
        if (state == PuckInGoalScript.puckState.three && !playerStates[2].isDead)
        {
            p3Score -= value;
        }
        if (state == PuckInGoalScript.puckState.four && !playerStates[3].isDead)
        {
            p4Score -= value;
        }
    }

    public int GetPlayer1Score()
    {
        return p1Score;
    }

    public int GetPlayer2Score()
    {
        return p2Score;
    }

    public int GetPlayer3Score()
    {
        return p3Score;
    }

    public int GetPlayer4Score()
    {
        return p4Score;
    }

    /// <summary>
    /// The index is zero-based: 0 returns p1Score and 3 returns p4Score; any other value returns 0.
    /// </summary>
    public int GetScoreFromPlayer(int index)
    {
        if (index == 0)
        {
            return p1Score;
        }
        if (index == 1)
        {
            return p2Score;
        }
        if (index == 2)
        {
            return p3Score;
        }
        if (index == 3)
        {
            return p4Score;
        }
        return 0;
    }   
}
