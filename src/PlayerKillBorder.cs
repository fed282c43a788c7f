/*
 * Handles objects tagged "Player" that enter this trigger. Player number 5 is turned back with
 * SwitchDirection(false); any other player number is killed.
 */
using UnityEngine;

public class PlayerKillBorder : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            if (other.GetComponent<PlayerState>().playerNumber == 5)
            {
                Debug.Log("try to switch direction");
                other.GetComponent<PlayerMovementScript>().SwitchDirection(false);
            }
            else
            {
                other.GetComponent<PlayerState>().KillPlayer();
            }
        }
    }
}
