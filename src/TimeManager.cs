/*
 * Controls game speed. DoSlowMotion drops Time.timeScale to slowdownFactor, and on each unpaused
 * frame Update raises it back toward 1 over slowdownLength real seconds. PauseGameNow sets the
 * scale to 0 and blocks that recovery until UnpauseGameInOneSec restores 1 after one real second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    public static TimeManager instance;
    private bool gameIsPaused;

    public float slowdownFactor = 0.05f;
    public float slowdownLength = 1f;

    // Start is called before the first frame update
    void Start()
    {
        // initialize singleton
        if (instance == null)
        {
            instance = this;
        }
        else 
        {
            // Destroy(this) removes only the duplicate component, not its GameObject.
            Destroy(this);
            return;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!gameIsPaused)
        {
            // Example: with slowdownLength 1, recovery from 0.05 to 1 takes about 0.95 unscaled
            // seconds, and the clamp keeps the value at or below 1.
            Time.timeScale += (1f / slowdownLength) * Time.unscaledDeltaTime;
            Time.timeScale = Mathf.Clamp(Time.timeScale, 0, 1);
        }
    }

    public void DoSlowMotion()
    {
        Time.timeScale = slowdownFactor;
        // Scales the physics step along with time, giving 0.05 × 0.02 = 0.001 s.
        Time.fixedDeltaTime = Time.timeScale * .02f;
    }

    public void PauseGameNow()
    {
        gameIsPaused = true;
        SetTimeScaleNow(0);
    }

    public void UnpauseGameInOneSec()
    {
        StartCoroutine(WaitAndUnpauseGame());
    }

    IEnumerator WaitAndUnpauseGame()
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + 1.0f)
        {
            yield return null;
        }
        Time.timeScale = 1;
        gameIsPaused = false;
    }

    public void SetTimeScaleNow(float value)
    {
        Time.timeScale = value;
    }
}
