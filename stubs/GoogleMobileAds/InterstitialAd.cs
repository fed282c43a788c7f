// Stand-in for the Google Mobile Ads plugin, not its code: the ad service cannot be had here. An
// interstitial loads at once, with no network, and the counts remember what was loaded and shown.
namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class InterstitialAd
    {
        /// <summary>Stand-in only: how many interstitials were loaded and shown in this run.</summary>
        public static int loadCount, showCount;
        bool loaded;

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            loadCount++;
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            showCount++;
        }
    }
}
