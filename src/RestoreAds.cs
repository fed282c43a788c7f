using UnityEngine;

public class RestoreAds : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    public void RestoreAdsNow()
    {
        // A value of 1 turns the interstitial show and preload checks back on.
        PlayerPrefs.SetInt("Ads", 1);
    }
}
