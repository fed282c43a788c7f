/*
 * Snaps the object to its parent's world position at start, and again every frame when
 * keepSettingPosition is set.
 */
using UnityEngine;

public class SetPositionToParent : MonoBehaviour
{
    public bool keepSettingPosition = false;
    void Start()
    {
        transform.position = transform.parent.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (keepSettingPosition){
            transform.position = transform.parent.position;
        }
        
    }
}
