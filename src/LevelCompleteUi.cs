/*
 * Level-complete screen that logs a screen view and unlocks the next stage as soon as it starts.
 * Each of its three buttons restores normal time and shows an interstitial when an ad component
 * exists, then reuses BaseUI's Replay or Home.
 */
using UnityEngine;

public class LevelCompleteUi : BaseUI {

  public UILabel bonus;
  public UILabel timeBonus;

    void Start()
    {
      GoogleAnalyticsV3 googleAnalytics = FindObjectOfType<GoogleAnalyticsV3>();
      if (googleAnalytics != null)
      {
        googleAnalytics.LogScreen("Stage Completed ");
      }
      Singleton<GameController>.Instance.UnlockNextStage();
    }

    public void NextPressed()
    {
        // Brings time back to normal speed in case play was left paused at timeScale 0.
        Time.timeScale = 1;
        // For example, level 2 becomes 3, and SceneController.Awake then picks levelMetas[3 - 1].
        Singleton<GameController>.Instance.SelectedLevel = Singleton<GameController>.Instance.SelectedLevel + 1;
    if (FindObjectOfType<GoogleMobileAdsImplement>())
      FindObjectOfType<GoogleMobileAdsImplement>().ShowInterstitial();
    base.Replay();
    }

    public void Replay()
    {
    Time.timeScale = 1;
    if (FindObjectOfType<GoogleMobileAdsImplement>())
      FindObjectOfType<GoogleMobileAdsImplement>().ShowInterstitial();
    base.Replay();
    }

    public void Home()
    {
      Time.timeScale = 1;
      if (FindObjectOfType<GoogleMobileAdsImplement>())
        FindObjectOfType<GoogleMobileAdsImplement>().ShowInterstitial();
      base.Home();
    }
}
