/*
 * Drives a PlayerMovementScript as a computer player. After initialWaitingTime seconds it turns on
 * movement and control. It then repeatedly waits a random 1 to 3 seconds and calls
 * HandleMovementRequest until isControlling is cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BotController : MonoBehaviour
{
    [SerializeField]
    private PlayerMovementScript myMovement;

    public float initialWaitingTime = 2f;
    public bool isControlling = true;

    // Start is called before the first frame update
    void Start()
    {
        // Invoke looks up StartMovement by its name string, so renaming that method stops the bot
        // from starting.
        Invoke("StartMovement", initialWaitingTime);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void StartMovement()
    {
        myMovement.isMoving = true;
        myMovement.SetControllable(true);
        StartCoroutine(KeepSendingMoveCommands());
    }

    IEnumerator KeepSendingMoveCommands()
    {
        while (isControlling)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 3f));
            myMovement.HandleMovementRequest();
        }
    }
}
