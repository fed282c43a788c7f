/*
 * Sets the "Ads" pref to 0. ShowAdOnStart and ShowInterstitialOnStartup only show ads when that
 * pref is 1.
 */
using UnityEngine;

public class RemoveAdsScript : MonoBehaviour
{
    public void RemoveAdsNow()
    {
        PlayerPrefs.SetInt("Ads", 0);
        Debug.Log("Ads removed");
    }
}
