using UnityEngine;

public class OrbitFormationTriggerRace : MonoBehaviour
{
    public bool alreadyTriggered;
    public Transform nextSpawnTransform;
    private Vector3 nextSpawnPoint;
    // Start is called before the first frame update
    void Start()
    {
        // escape null reference by using the objects transform.position
        if (nextSpawnTransform == null)
        {
            nextSpawnPoint = transform.position;
            nextSpawnPoint.x += 30;
        }
        else
        {
            nextSpawnPoint = nextSpawnTransform.position;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // The flag makes each trigger spawn only one formation, even when several players pass
        // through it.
        if (!alreadyTriggered)
        {
            if (other.CompareTag("Player1") || other.CompareTag("Player2") || other.CompareTag("Player3") || other.CompareTag("Player4"))
            {
                // Set before spawning so a second overlap in the same frame cannot spawn again.
                alreadyTriggered = true;

                // find the orbit spawner and invoke its function to spawn the next orbit formation
                FindObjectOfType<OrbitSpawnerRace>().SpawnNextFormation(nextSpawnPoint);
            }
        }
    }
}
