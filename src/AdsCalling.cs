using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Base of the scene managers that show ads: an interstitial, unless the player has removed ads.
/// </summary>
public class AdsCalling : MonoBehaviour
{
    public void googleInterstitialAds()
    {
        if (GlobalValues.removeAds == 0)
        {
            InterstitialAd interstitial = new InterstitialAd(GlobalValues.interstitialID);
            interstitial.Show();
        }
    }
}
