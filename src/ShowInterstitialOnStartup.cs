/*
 * When ads are on and an AdmobAdManager instance exists, shows an interstitial if the "AdStartup"
 * pref is 1 and clears that flag. Otherwise it only loads an interstitial.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class ShowInterstitialOnStartup : MonoBehaviour
{
    private void Start()
    {
        if (PlayerPrefs.GetInt("Ads") == 1)
        {
            // Skips all ad calls in a scene where no ad manager instance exists.
            if (AdmobAdManager.Instance)
            {
                if (PlayerPrefs.GetInt("AdStartup") == 1)
                {
                    AdmobAdManager.Instance.ShowInterstitial();
                    // Clearing the flag means later scene starts only load an ad.
                    PlayerPrefs.SetInt("AdStartup", 0);
                }
                else
                {
                    AdmobAdManager.Instance.LoadNewInterstitial();
                }
            }
        }
    }
}
