/*
 * Tracks which player owns a puck and handles the puck entering a goal trigger. A neutral puck, or
 * one whose state matches the goal's owner, scores a point for that owner (none for bot number 5)
 * and takes the owner's state and colour. It is then held at the goal for stayInGoalDuration
 * seconds and launched along the owner's current movement direction. A puck in another player's
 * state kills the goal's owner and is destroyed. While the puck is held, inGoal blocks state and
 * colour changes, and the owner's goalIsFull flag makes a full goal turn away another scoring
 * puck.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuckInGoalScript : MonoBehaviour
{
    /// <summary>
    /// The order matters: values 1 to 5 are compared directly with player numbers and also used as
    /// indexes into myColors, with neutral at 0.
    /// </summary>
    public enum puckState{
        neutral,
        one,
        two,
        three,
        four,
        bot,
    }

    private Rigidbody2D myRigidbody;
    private Vector2 myOldVelocity;

    private bool inGoal = false;

    private GameObject myGoal;

    public puckState myState = puckState.neutral;

    /// <summary>
    /// Needs entries up to index 5; index n holds the colour for puckState n.
    /// </summary>
    public Color[] myColors;

    [SerializeField] 
    private ParticleSystem myParticles;
    [SerializeField]
    private float stayInGoalDuration = 2f;

    [SerializeField]
    private AudioClip goalClip;
    [SerializeField]

    private AudioClip leaveGoalClip;

    private GameObject _scoreCounter;
    void Start()
    {
        myRigidbody = GetComponent<Rigidbody2D>();
        _scoreCounter = GameObject.Find("_ScoreCounter");
       
    }

    // Update is called once per frame
    void Update()
    {
        // While the puck is held, it is pinned to the goal each frame, so it moves along with the
        // goal's player.
        if (myGoal){
            transform.position = myGoal.transform.position;
        }
    }

    public bool IsInGoal(){
        return inGoal;
    }

    public void DestroyPuck(){
        Destroy(this.gameObject);
    }

    public void SetPuckState(puckState st){
        // While the puck is in a goal its owner is locked, so the scoring state can't change until
        // it is released.
        if (!inGoal){
            myState = st;
        }
    }

    public puckState GetPuckState(){
        return myState;
    }
    public void SetColorDependingOnState(puckState st){
        if (!inGoal){
            if (st == puckState.one){
                GetComponent<SpriteRenderer>().color = myColors[1];
                myParticles.startColor = myColors[1];
            }
            if (st == puckState.two){
                GetComponent<SpriteRenderer>().color = myColors[2];
                myParticles.startColor = myColors[2];
            }
            if (st == puckState.three){
                GetComponent<SpriteRenderer>().color = myColors[3];
                myParticles.startColor = myColors[3];
            }
            if (st == puckState.four){
                GetComponent<SpriteRenderer>().color = myColors[4];
                myParticles.startColor = myColors[4];
            }
            if (st == puckState.bot){
                GetComponent<SpriteRenderer>().color = myColors[5];
                myParticles.startColor = myColors[5];
            }
        }
    }

    public void SetParticleColorDependingOnState(puckState st){
        if (st == puckState.one){
            myParticles.startColor = myColors[1];
        }
        if (st == puckState.two){
            myParticles.startColor = myColors[2];
        }
        if (st == puckState.three){
            myParticles.startColor = myColors[3];
        }
        if (st == puckState.four){
            myParticles.startColor = myColors[4];
        }
        if (st == puckState.bot){
            myParticles.startColor = myColors[5];
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!inGoal && other.tag == "Goal"){

            //Who hits the goal
            PlayerState goalPlayer = other.GetComponentInParent<PlayerState>();
            // The goal object's parent carries the owning player's PlayerState.
            int playerNumber = goalPlayer.GetPlayerNumber();
            // A full goal takes no puck that would score: it is neither scored nor held.
            if (goalPlayer.goalIsFull && ((myState == puckState.neutral) || ((int)myState == playerNumber))){
                return;
            }

            // Only the branch matching playerNumber runs, and it either scores and attaches the
            // puck or kills the owner and destroys the puck.
            if (playerNumber == 1){
                if ((myState == puckState.neutral) || (myState == puckState.one)){
                //Points gain
                    _scoreCounter.GetComponent<ScoreCounter>().IncreasePlayer1Score(1);
                    myState = puckState.one;
                    AttachToPlayerGoal(other.gameObject);
                    GetComponent<SpriteRenderer>().color = myColors[1];
                }
                else{
                    Debug.Log("Player1 Dead");
                    other.GetComponentInParent<PlayerState>().KillPlayer();

                    // Destroy removes the object at the end of the frame, so the particle colour
                    // step at the end of this method still runs.
                    DestroyPuck();
                }
            }

            if (playerNumber == 2){
                if ((myState == puckState.neutral) || (myState == puckState.two)){
                    _scoreCounter.GetComponent<ScoreCounter>().IncreasePlayer2Score(1);
                    myState = puckState.two;
                    AttachToPlayerGoal(other.gameObject);
                    GetComponent<SpriteRenderer>().color = myColors[2];
                }
                else{
                    Debug.Log("Player2 Dead");
                    other.GetComponentInParent<PlayerState>().KillPlayer();

                    DestroyPuck();
                }
            }
            if (playerNumber == 3){
                if ((myState == puckState.neutral) || (myState == puckState.three)){
                   _scoreCounter.GetComponent<ScoreCounter>().IncreasePlayer3Score(1);
                    myState = puckState.three;
                    AttachToPlayerGoal(other.gameObject);
                    GetComponent<SpriteRenderer>().color = myColors[3];
                }
                else{
                    Debug.Log("Player3 Dead");
                    
                    other.GetComponentInParent<PlayerState>().KillPlayer();

                    DestroyPuck();
                }
            }
            if (playerNumber == 4){
                if ((myState == puckState.neutral) || (myState == puckState.four)){
                   _scoreCounter.GetComponent<ScoreCounter>().IncreasePlayer4Score(1);
                    myState = puckState.four;
                    AttachToPlayerGoal(other.gameObject);
                    GetComponent<SpriteRenderer>().color = myColors[4];
                }
                else{
                    Debug.Log("Player4 Dead");
                   other.GetComponentInParent<PlayerState>().KillPlayer();

                    DestroyPuck();
                }
            }
            // The bot's goal gives no point, but it holds the puck and takes it over just as a
            // player's goal does.
            if (playerNumber == 5){
                if ((myState == puckState.neutral) || (myState == puckState.bot)){
                    myState = puckState.bot;
                    AttachToPlayerGoal(other.gameObject);
                    GetComponent<SpriteRenderer>().color = myColors[5];
                }
                else{
                    Debug.Log("Bot Dead");
                   other.GetComponentInParent<PlayerState>().KillBot();

                    DestroyPuck();
                }
            }
            SetParticleColorDependingOnState(myState);
        }
    }

    void AttachToPlayerGoal(GameObject goal){
        StartCoroutine(AttachStayAndLeave(goal));
    }

    IEnumerator AttachStayAndLeave(GameObject goal){
        // The caller sends no puck to a full goal, and has already changed the score, state and
        // colour.
        if (!goal.GetComponentInParent<PlayerState>().goalIsFull && !inGoal){
            myGoal = goal;
            inGoal = true;

            GetComponent<AudioSource>().PlayOneShot(goalClip);

            // Stops the puck; from here until release, Update keeps it on the goal's position.
            myRigidbody.velocity = Vector2.zero;

            myGoal.GetComponentInParent<Animator>().SetBool("ballInGoal", true);
            // Marked full before the wait, so another puck reaching this goal during the hold is
            // handled by the full-goal check.
            myGoal.GetComponentInParent<PlayerState>().goalIsFull = true;
            GetComponent<Puck>().DeactivateParticles();
            yield return new WaitForSeconds(stayInGoalDuration);
            GetComponent<AudioSource>().PlayOneShot(leaveGoalClip);

            GameObject oldGoal = myGoal;

            // The launch follows the owning player's heading at the moment of release, at speed
            // 10.
            Vector3 leavingDirection = goal.GetComponentInParent<PlayerMovementScript>().GetMovementDirection();

            myRigidbody.velocity = leavingDirection.normalized *10;
            // Clearing myGoal ends the pin in Update, so physics moves the puck again.
            myGoal = null;
            GetComponent<Puck>().AddParticleTime();
            // The puck stays marked in the goal and the goal stays full for a further quarter of
            // the hold (0.5 s with the default 2 s), so the leaving puck can't score or be taken
            // again at once.
            yield return new WaitForSeconds(stayInGoalDuration/4);
            // Uses oldGoal because myGoal was cleared before the wait.
            oldGoal.GetComponentInParent<Animator>().SetBool("ballInGoal", false);
            oldGoal.GetComponentInParent<PlayerState>().goalIsFull = false;
            inGoal = false;
        }
    }
}
