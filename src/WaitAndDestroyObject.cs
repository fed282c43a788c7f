/*
 * Destroys the GameObject carrying this component a set number of seconds after Start runs.
 */
using System.Collections;
using UnityEngine;


public class WaitAndDestroyObject : MonoBehaviour
{
    [SerializeField] float time = 2f;
    void Start()
    {
        StartCoroutine(WaitAndDestroy());
    }
    void Update()
    {
    }
    IEnumerator WaitAndDestroy()
    {
        // Waits in scaled time, so the delay stalls while Time.timeScale is zero.
        yield return new WaitForSeconds(time);
        Destroy(this.gameObject);
    }

}
