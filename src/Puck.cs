/*
 * Speeds up a puck when a player paddle hits it and drives its trail particles and slow motion. A
 * hit from an object tagged Player1 to Player4 multiplies the velocity by forceMultiplier, unless
 * the slow-motion cooldown is still running or the puck is held in a goal. The boosted speed picks
 * the effect: above 12 it gives slow motion, a power-shot indicator and particles, and above 4
 * particles alone. The particles stay on for the accumulated timer seconds.
 */
using UnityEngine;

public class Puck : MonoBehaviour
{
    [SerializeField]
    private float maxCooldown = 50; 
    private float slowmotionCooldown = 0;

    public float forceMultiplier = 2f;

    private float timer = 0;
    public GameObject myParticles;
    public GameObject powerShotIndicatorPrefab;
    
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (slowmotionCooldown > 0){
            // Uses unscaled time, so the cooldown runs in real seconds even while slow motion
            // scales game time.
            slowmotionCooldown -= Time.unscaledDeltaTime;
        }
        if (timer > 0){
            timer -= Time.deltaTime;
            if (timer <= 0){
                DeactivateParticles();
            }
        }
        
        
    }

    private void OnCollisionEnter2D(Collision2D other) {
        if (other.gameObject.CompareTag("Player1") || other.gameObject.CompareTag("Player2") || other.gameObject.CompareTag("Player3") || other.gameObject.CompareTag("Player4")){
            Debug.Log("Paddle hit");
            if (slowmotionCooldown <= 0 && !GetComponent<PuckInGoalScript>().IsInGoal()){
                // The cooldown is set on every boosted hit, even a slow one that triggers no
                // effect.
                slowmotionCooldown = maxCooldown;
                Rigidbody2D rb = GetComponent<Rigidbody2D>();
                // Example: 7 units per second times 2 gives 14, which is above 12 and counts as a
                // power shot.
                rb.velocity *= forceMultiplier;

                if (rb.velocity.magnitude > 12){
                    AddParticleTime();
                    TimeManager.instance.DoSlowMotion();
                    Instantiate(powerShotIndicatorPrefab, transform.position, Quaternion.identity);
                }
                else if (rb.velocity.magnitude > 4){
                    AddParticleTime();
                }
            }
        }
    }

    public void AddParticleTime(){
        // Adds 3 seconds each call, so hits in quick succession stack up the particle time.
        timer += 3;
        myParticles.SetActive(true);
    }

    public void DeactivateParticles(){
        timer = 0;
        myParticles.SetActive(false);
    }
}
