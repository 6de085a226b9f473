// Stand-in for the ad network's plug-in: there is no ad network here, so it only logs the ads it was
// asked to show.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private string adUnitId;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void Show()
        {
            Debug.Log("Ad network: interstitial " + adUnitId + " shown");
        }
    }
}
