/*
 * Spawns objectToSpawn where this object meets a wall tagged WallHorizontal or WallVertical: at
 * the first contact point for solid collisions, or at this object's own position for triggers,
 * which report no contact point.
 */
using UnityEngine;

public class SpawnParticleSystemOnHit : MonoBehaviour
{
    [SerializeField]
    private GameObject objectToSpawn;
    void Start()
    {
        
    }

    void OnCollisionEnter2D(Collision2D collision){
        if (collision.gameObject.tag == "WallHorizontal" || collision.gameObject.tag == "WallVertical"){
            Instantiate(objectToSpawn, collision.contacts[0].point, Quaternion.identity);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "WallHorizontal" || other.gameObject.tag == "WallVertical"){
            Instantiate(objectToSpawn, transform.position, Quaternion.identity);
        }
    }
}
