/*
 * Instantiates a randomly chosen orbitFormations prefab at this object's position in Start, and
 * another at the given point on each SpawnNextFormation call.
 */
using UnityEngine;

public class OrbitSpawnerRace : MonoBehaviour
{
    public GameObject[] orbitFormations;

    // Start is called before the first frame update
    void Start()
    {
        SpawnFirstFormation();
    }

    private void SpawnFirstFormation()
    {
        // Integer Random.Range excludes its maximum, so indices span 0 to Length - 1.
        int i = Random.Range(0, orbitFormations.Length);
        Instantiate(orbitFormations[i], transform.position, Quaternion.identity);
    }

    public void SpawnNextFormation(Vector3 pos)
    {
        int i = Random.Range(0, orbitFormations.Length);
        Instantiate(orbitFormations[i], pos, Quaternion.identity);
    }
}
