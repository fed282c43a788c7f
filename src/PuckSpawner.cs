/*
 * Spawns pucks at random offsets inside the min/max box around the spawner and away from players.
 * An initial wave of initialWaveSize pucks appears at start with no push. After that one puck
 * spawns each time maxCooldown runs out, and the interval shrinks by 3 after each spawn while it
 * is above 9 (15, 12, 9, then fixed). Pucks from these later spawns get a random push 2 seconds
 * after they appear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuckSpawner : MonoBehaviour
{
    public GameObject puckPrefab;

    public float minX;
    public float maxX;
    public float minY;
    public float maxY;
    private GameObject[] players;

    private float currentCooldown = 0;
    public float maxCooldown = 15;
    public int initialWaveSize = 4;
    // Start is called before the first frame update
    void Start()
    {
        players = GameObject.FindGameObjectsWithTag("Player");
        currentCooldown = maxCooldown;

        SpawnInitialWave();
    }

    // Update is called once per frame
    void Update()
    {
        currentCooldown -= Time.deltaTime;
        if (currentCooldown <= 0){
            TryToSpawnNewRandomPuck(false);

            if (maxCooldown > 9) {
                 maxCooldown -= 3;
            }
           
            currentCooldown = maxCooldown;
        }
    }

    public void SpawnInitialWave(){
        for (int i = 0; i < initialWaveSize; i++){
            TryToSpawnNewRandomPuck(true);
        }
    }

    public void TryToSpawnNewRandomPuck(bool isInitialWave){
        // The player list is fetched again on every call, so players added or removed since Start
        // are counted.
        players = GameObject.FindGameObjectsWithTag("Player");
        Debug.Log("Playercount: " + players.Length);
        bool tryagain = false;
        int totalTries = 0;
        do{
            tryagain = false;
            float xPos = Random.Range(minX, maxX);
            float yPos = Random.Range(minY, maxY);

            Vector3 possibleNewPosition = new Vector3(transform.position.x + xPos, transform.position.y + yPos, 0);
            for (int i = 0; i < players.Length; i++){
                // A candidate within 6 units of any player is rejected and a new one is drawn.
                if (Vector2.Distance(possibleNewPosition, players[i].transform.position) < 6){
                    tryagain = true;
                }
            }

            if (!tryagain){
                GameObject newPuck = Instantiate(puckPrefab, possibleNewPosition, Quaternion.identity);
                // Pucks from the initial wave are left at rest.
                if ((newPuck.GetComponent<Rigidbody2D>()) && (!isInitialWave)){
                    StartCoroutine(WaitAndAddForceToObject(newPuck, 2f));
                }
            }
            // After 30 failed tries no puck is spawned for this call.
            totalTries++;
        }
        while (tryagain && (totalTries < 30));

        
    }

    IEnumerator WaitAndAddForceToObject(GameObject pu, float waitingTime){
        yield return new WaitForSeconds(waitingTime);
        // The integer overload of Random.Range returns whole values from -40 to 39 on each axis,
        // applied once as a force.
        float xForce = Random.Range(-40,40);
        float yForce = Random.Range(-40,40);
         pu.GetComponent<Rigidbody2D>().AddForce(new Vector2 (xForce,yForce));
    }
}
