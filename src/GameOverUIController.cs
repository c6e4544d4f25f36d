/*
 * Game-over screen that logs a "Game Over" screen view and, on Replay or Home, shows an
 * interstitial ad when an ad component is in the scene before running the BaseUI action.
 */
using UnityEngine;

public class GameOverUIController : BaseUI {

    void Start(){
      GoogleAnalyticsV3 googleAnalytics = FindObjectOfType<GoogleAnalyticsV3>();
      if (googleAnalytics != null)
      {
        googleAnalytics.LogScreen("Game Over");
      }
    }

	public void Replay () {
      // Only the ad call is guarded; base.Replay runs whether or not an ad component was found.
      if (FindObjectOfType<GoogleMobileAdsImplement>())
        FindObjectOfType<GoogleMobileAdsImplement>().ShowInterstitial();
        base.Replay();
    }

  public void Home(){
    if (FindObjectOfType<GoogleMobileAdsImplement>())
      FindObjectOfType<GoogleMobileAdsImplement>().ShowInterstitial();
    base.Home();
    }
}
