/*
 * Gives the object a random whole-degree angle from 0 to 359 on each enabled axis when it wakes,
 * and keeps the current angle on the disabled axes.
 */
using UnityEngine;

public class RandomizeStartRotation : MonoBehaviour
{

    public bool randomizeX = true;
    public bool randomizeY = true;
    public bool randomizeZ = true;
    void Awake()
    {
        Vector3 newRotation = transform.rotation.eulerAngles;
        if (randomizeX){
            newRotation.x = Random.Range(0,360);
        }
         if (randomizeY){
            newRotation.y = Random.Range(0,360);
        }
         if (randomizeZ){
            newRotation.z = Random.Range(0,360);
        }
        transform.rotation = Quaternion.Euler(newRotation);
    }

    void Update()
    {
        
    }
}
