/*
 * In Start, creates one unrotated copy of objectToSpawn at this object's position; SpawnObjectNow
 * can be called again for more.
 */
using UnityEngine;

public class BehaviourSpawnObject : MonoBehaviour
{
    public GameObject objectToSpawn;

    void Start()
    {
        SpawnObjectNow();
    }

    public void SpawnObjectNow()
    {
        Instantiate(objectToSpawn, transform.position, Quaternion.identity);
    }
}
