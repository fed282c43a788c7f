/*
 * On scene start, when the "Ads" pref is 1, shows an interstitial through AdmobAdManager once
 * "AdsCounter" has reached requiredAdCounter. Otherwise it asks the manager to raise the counter
 * by 1 and load a new interstitial.
 */
using UnityEngine;

public class ShowAdOnStart : MonoBehaviour
{
	public int requiredAdCounter = 3;
    
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetInt("Ads") == 1)
        {
	        if(PlayerPrefs.GetInt("AdsCounter") >= requiredAdCounter)
	        {
		        AdmobAdManager.Instance.ShowInterstitial();
	        }
	        else
	        {
		        AdmobAdManager.Instance.IncreaseCounter(1);
		        AdmobAdManager.Instance.LoadNewInterstitial();
	        }
        }
    }
}
