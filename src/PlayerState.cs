/*
 * Holds a player's number, lives and goal-occupied flag, and runs the death sequence when a puck
 * strikes that player's goal. KillPlayer takes away a life. With lives left, the player is moved
 * to a random spawner position after a one-second animation. At zero lives the player is marked
 * dead, and the _PlayerSpawner object is told to lower its player count and check its final timer.
 * Player number 5 is handled as a bot through KillBot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerState : MonoBehaviour
{
    public bool goalIsFull = false;
    public int playerNumber = 1;
    public int lives = 2;
    public bool isDead = false;

    public GameObject deathParticles;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public int GetPlayerNumber(){
        return playerNumber;
    }

    public void KillPlayer(){
        
        if (playerNumber == 5){
            KillBot();
        }
        // With the default of 2 lives, the first hit leaves 1 and respawns, and the second leaves
        // 0 and kills.
        lives--;

        // The isDead guard keeps a dead player from playing the death again or lowering the player
        // count twice.
        if (!isDead){
            if (lives <= 0){
                isDead = true;
                StartCoroutine(WaitAndKillPlayer());
                GetComponent<AudioSource>().Play();

                GameObject.Find("_PlayerSpawner").GetComponent<PlayerSpawner>().ReducePlayerCount();
                GameObject.Find("_PlayerSpawner").GetComponent<PlayerSpawner>().CheckFinalTimer();
            }
            else{
                StartCoroutine(WaitKillAndRespawnPlayer());
                GetComponent<AudioSource>().Play();
            }
        }
    }
    public void KillBot(){
        if (!isDead){
            isDead = true;
            StartCoroutine(WaitAndKillPlayer());
            GetComponent<AudioSource>().Play();
        }
    }

    IEnumerator WaitKillAndRespawnPlayer(){
        // Without deathParticles assigned, neither coroutine does anything, so the animation, the
        // respawn move and SpawnObjectNow are all skipped.
        if (deathParticles){
            Instantiate(deathParticles, transform.position, Quaternion.identity);
            GetComponent<Animator>().Play("Player_DeathRespawn");
            yield return new WaitForSeconds(1f);
            FindObjectOfType<PlayerSpawner>().SetPlayerToRandomPosition(this.gameObject);
            GetComponent<BehaviourSpawnObject>().SpawnObjectNow();
        }
    }

    IEnumerator WaitAndKillPlayer(){
        if (deathParticles){
            Instantiate(deathParticles, transform.position, Quaternion.identity);
            GetComponent<Animator>().Play("Player_Death");
            yield return new WaitForSeconds(1.5f);
        }
    }

}
