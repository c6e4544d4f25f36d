/*
 * Runs one play session. Awake registers this controller with GameController and activates the
 * selected level's meta. It sets the time limit and aims the helicopter. Start then chains timed
 * steps: loading is hidden at 2 s, play starts at 5 s and the tutorial check runs at 7 s. Update
 * counts the time down to a game over. incrementRescued drives progress, fire reduction and
 * completion.
 */
using UnityEngine;
using System.Collections;

public class SceneController : MonoBehaviour
{
	
	public float totalTime = 300;
	
	public float startTime = 0;
	
	public float elapsedTime = 0;
	
	public float remainingTime = 0;
	
	private bool isGameOver = false;
	
	private bool isGameStarted = false;
	
	private bool isGameCompleted = false;
	
	public float rescued = 0;
	
	public UILabel lbl;
	
	public GameObject cameraSwitcher;
	
	public GameObject firstCam;
	
	public UIController uiController;
	
	public LevelMetaGamePlay[] levelMetas;
	
	public LevelMetaGamePlay currentLevelsMeta;
	
	HeliController heliCont;
	

    void Awake()
    {
        // Registered first so other scripts, such as RandomForce, can reach this controller
        // through GameController.
        Singleton<GameController>.Instance.sceneContoller = this;
        
        if(levelMetas.Length > 0){
        	// SelectedLevel is 1-based. When levelMetas is empty, the currentLevelsMeta assigned
        	// in the inspector is used unchanged.
        	currentLevelsMeta = levelMetas[Singleton<GameController>.Instance.SelectedLevel - 1];
        	currentLevelsMeta.gameObject.SetActive(true);
        	// levelTime is in minutes, so the default 5 gives 300 seconds.
        	totalTime = 60 * currentLevelsMeta.levelTime;
		}
		
		heliCont = (HeliController)FindObjectOfType(typeof(HeliController));
		heliCont.target = currentLevelsMeta.target.gameObject;

		StartCoroutine(loadInitialScene());
    }
	
	
	// Use this for initialization
	void Start () {
		
    Invoke("waitForLoading", 2);

    GoogleAnalyticsV3 googleAnalytics = FindObjectOfType<GoogleAnalyticsV3>();
    if (googleAnalytics != null)
    {
      googleAnalytics.LogScreen("Game Play");
    }
	}
	
	IEnumerator loadInitialScene(){
		// Runs right away inside StartCoroutine, before the first yield. Nothing follows the 0.1 s
		// wait.
		firstCam.transform.position = currentLevelsMeta.firstcamTransform.position;
		firstCam.transform.eulerAngles = currentLevelsMeta.firstcamTransform.eulerAngles;
		yield return new WaitForSeconds(.1f);
	}
	
	void waitForLoading(){
		uiController.hideLoading();
		Invoke("startGame",3);
	}
	
	public void startGame(){
    startTime = Time.time;
    isGameStarted = true;
		cameraSwitcher.SendMessage("DoFade");
		// Refreshes the clock label every half second until GameOver cancels it.
		InvokeRepeating("showTime",0,0.5f);
		uiController.showControls();

    Invoke("showTut", 2);
	
	}
	
	void showTut(){
		// Tutorial 1 is shown until tut1 is set, then tutorial 2 until tut2 is set. Both pause the
		// game with timeScale 0.
		if(PlayerPrefs.GetInt("tut1", 0) == 0){
			uiController.ShowTutorial(1);
            Time.timeScale = 0;
		} else if(PlayerPrefs.GetInt("tut2", 0) == 0){
			uiController.ShowTutorial(2);
            Time.timeScale = 0;
        } else {
			uiController.HideTut();
		}
	}
	
	public void incrementRescued(){
        if (isGameCompleted)
            return;

    	// Each call adds 0.02, so reaching 100 takes about 5000 calls.
    	rescued += 0.02f;
        
        // The checks are not exclusive. At 85, for example, Reduce(1) and Reduce(2) both run on
        // every call.
        if (rescued >= 50) {
    		currentLevelsMeta.Reduce(1);
        }

        if (rescued >= 80)
        {
            currentLevelsMeta.Reduce(2);
        }

        if (rescued >= 95)
        {
            currentLevelsMeta.Reduce(3);
        }
        
        // Convert.ToInt16 rounds to the nearest whole number, so 49.6 is shown as 50.
        uiController.setRescuedVal(System.Convert.ToInt16(rescued));

        if (rescued >= 100)
        {
            // Setting this flag makes further calls return early and stops the timer in Update.
            isGameCompleted = true;
            uiController.ShowLevelCompleteUI();
            GoogleAnalyticsV3 googleAnalytics = FindObjectOfType<GoogleAnalyticsV3>();
            if (googleAnalytics != null)
            {
              googleAnalytics.LogEvent(new EventHitBuilder()
                                      .SetEventCategory("LevelStatus")
                                        .SetEventAction("Completed")
                                        .SetEventLabel(string.Empty)
                                        .SetEventValue(Singleton<GameController>.Instance.SelectedLevel)
                                        );
            }
        }
        
	}
	
	public void showTime(){
		uiController.setTime(getTimeString(remainingTime));
	}

  public void hideGameOverControls()
  {
    uiController.HideGameOverControls();
  }

	public void GameOver(){
    // Stops the clock label so it keeps its last value.
    CancelInvoke("showTime");
		isGameOver = true;
		uiController.ShowGameOverUI();
    GoogleAnalyticsV3 googleAnalytics = FindObjectOfType<GoogleAnalyticsV3>();
    if (googleAnalytics != null)
    {
      googleAnalytics.LogEvent(new EventHitBuilder()
                              .SetEventCategory("LevelStatus")
                                .SetEventAction("Failed")
                                .SetEventLabel(string.Empty)
                                .SetEventValue(Singleton<GameController>.Instance.SelectedLevel)
                                );
    }
	}
	
	// Update is called once per frame
	void Update () {
		
		// The timer only runs between startGame and the end of the session, either by game over or
		// completion.
		if(!isGameStarted || isGameOver || isGameCompleted)
			return;


		if(isGameStarted){
			elapsedTime = Time.time - startTime;
			
			remainingTime = totalTime - elapsedTime; 
			if(remainingTime <= 0){
				// Shows 00:00 instead of a negative time. GameOver then sets isGameOver, so this
				// runs once.
				uiController.setTime(getTimeString(0));
        GameOver();
			}
		}
	}
	
	string getTimeString(float t){
		// Whole seconds: 125 becomes "02:05", 7 becomes " 00:07".
		int seconds = Mathf.FloorToInt(t);
		string str = string.Empty;
		// Minutes are seconds/60 and the remainder is seconds%60; for example 125 gives 2 and 5.
		if(seconds/60 > 0){
			str = "0" + seconds/60 + ":" + seconds%60;
			if(seconds%60 < 10){
				str = "0" + seconds/60 + ":0" + seconds%60;
			}
		} else {
			str = " 00:" + seconds;
			if(seconds < 10)
				str = " 00:0" + seconds;
		}
		
		return str;
	}
}
