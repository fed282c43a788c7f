/*
 * Destroys any object whose collider enters this trigger, whatever its tag.
 */
using UnityEngine;

public class DeathLineTrigger : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        Destroy(other.gameObject);
    }
}
