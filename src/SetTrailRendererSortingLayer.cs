/*
 * Puts the object's trail renderer on the sorting layer named by myLayer when the object starts.
 */
using UnityEngine;

public class SetTrailRendererSortingLayer : MonoBehaviour
{
    public string myLayer = "Projectile";
    void Start()
    {
        TrailRenderer trail = GetComponent<TrailRenderer>();
        trail.sortingLayerName = myLayer;
    }

    void Update()
    {
        
    }
}
