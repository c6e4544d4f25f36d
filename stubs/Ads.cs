// Stand-in for the ads plug-in (GoogleMobileAdsImplement): it prints that an interstitial was asked
// for and shows none.
using UnityEngine;

public class GoogleMobileAdsImplement : MonoBehaviour
{
    public void ShowInterstitial() { print("Ads: interstitial asked for"); }
    public void ShowsStartAppInterstitials() { print("Ads: StartApp interstitial asked for"); }
}
