/*
 * Counts the seconds survived while isCounting is set. StartTimer turns counting on; Timer turns
 * it off and then calls SetTimeText. SetTimeText shows this time and the stored best and saves a
 * new best under playerPrefKey.
 */
using UnityEngine;
using TMPro;

public class SurvivalTimer : MonoBehaviour {
    public float timeSurvived;
    public bool isCounting;
    [SerializeField] private TextMeshProUGUI myTextMesh;

    public string playerPrefKey = "BestSurvivalTime";


    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (!isCounting) return;

        timeSurvived += Time.deltaTime;
	}

    public float GetTime()
    {
        return timeSurvived;
    }

    public void SetTimeText()
    {
        
        float bestTimeSoFar = PlayerPrefs.GetFloat(playerPrefKey, 0.0f);

        // Shows minutes and truncated seconds, so 125.7 appears as 2:05; the best line shows the
        // earlier record, because it is read before the save below.
        myTextMesh.text = "Survival time: " + (string.Format("{0}:{1:00}", (int)timeSurvived / 60, (int)timeSurvived % 60)) + "\n"
            + "Best time: " + (string.Format("{0}:{1:00}", (int)bestTimeSoFar / 60, (int)bestTimeSoFar % 60));

        if (timeSurvived > bestTimeSoFar) PlayerPrefs.SetFloat(playerPrefKey, timeSurvived);
    }
}
