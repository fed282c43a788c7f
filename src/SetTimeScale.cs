/*
 * Sets Time.timeScale either at once or after one second of real time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SetTimeScale : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void SetTimeScaleNow(float value)
    {
        Time.timeScale = value;
    }

    public void SetTimeScaleInOneSec(float value)
    {
        StartCoroutine(WaitAndSetTimeScale(value));
    }

    IEnumerator WaitAndSetTimeScale(float value)
    {
        // Waits on realtimeSinceStartup rather than WaitForSeconds, so the delay still passes when
        // timeScale is 0.
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + 1.0f)
        {
            yield return null;
        }
        Time.timeScale = value;
    }
}
