/*
 * When a puck that is not in a goal hits this paddle, the paddle claims it through the
 * ScoreCounter found on _ScoreCounter. The previous owner, if any, loses a point, the puck takes
 * the paddle's state and color, and the paddle's state gains a point. Particles and sound play on
 * puck hits, limited by a cooldown.
 */
using UnityEngine;

public class PaddleScript : MonoBehaviour
{
    public PuckInGoalScript.puckState myState;
    public GameObject particleSystemToSpawn;
    public AudioClip mysound;

    private GameObject _scoreCounter;
    private float currentCooldown;
    [SerializeField] private float soundCooldown = 0.2f;


    // Use this for initialization
    void Start()
    {
        _scoreCounter = GameObject.Find("_ScoreCounter");
    }

    // Update is called once per frame
    void Update()
    {
        // Unscaled time keeps the cooldown running even when timeScale is slowed or zero.
        if (currentCooldown >= 0)
        {
            currentCooldown -= Time.unscaledDeltaTime;
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Puck")
        {
            PuckInGoalScript theirPuckSc = other.gameObject.GetComponent<PuckInGoalScript>();
            ScoreCounter myScoreCounter = _scoreCounter.GetComponent<ScoreCounter>();

            // dont allow when in goal
            if (theirPuckSc.IsInGoal()) return;

            // A neutral puck only adds a point to this paddle's state. A puck held by another
            // state moves one point from that state to this one. A puck already in this state
            // changes no score.
            if (theirPuckSc.GetPuckState() != myState)
            {
                // change color to my color
                if (theirPuckSc.GetPuckState() != PuckInGoalScript.puckState.neutral)
                {
                    // decrease the owner's score
                    myScoreCounter.DecreasePlayerScore(theirPuckSc.GetPuckState(), 1);
                }
                theirPuckSc.SetPuckState(myState);
                theirPuckSc.SetColorDependingOnState(myState);

                myScoreCounter.IncreasePlayerScore(myState, 1);

            }

            // Effects fire at most once per soundCooldown seconds, 0.2 by default, however often
            // the puck touches the paddle.
            if (currentCooldown <= 0)
            {
                if (particleSystemToSpawn)
                    Instantiate(particleSystemToSpawn, other.contacts[0].point, Quaternion.identity);
                GetComponent<AudioSource>().PlayOneShot(mysound);
                currentCooldown = soundCooldown;
            }
        }
    }


}
