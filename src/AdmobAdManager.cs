using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Keeps one interstitial across scenes and counts the starts between two interstitials in
/// "AdsCounter".
/// </summary>
public class AdmobAdManager : MonoBehaviour
{
    public static AdmobAdManager Instance;

    private InterstitialAd interstitial;

    void Awake()
    {
        // initialize singleton, kept across scenes
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void IncreaseCounter(int value)
    {
        PlayerPrefs.SetInt("AdsCounter", PlayerPrefs.GetInt("AdsCounter") + value);
    }

    public void LoadNewInterstitial()
    {
        interstitial = new InterstitialAd();
        interstitial.LoadAd(new AdRequest());
    }

    public void ShowInterstitial()
    {
        if (interstitial == null || !interstitial.IsLoaded())
        {
            LoadNewInterstitial();
        }
        interstitial.Show();
        // The next interstitial waits for requiredAdCounter more starts.
        PlayerPrefs.SetInt("AdsCounter", 0);
    }
}
