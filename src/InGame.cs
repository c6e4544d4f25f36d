/*
 * Runs the level HUD: it loads the selected level's time limit and target count, counts the timer
 * down each frame, and freezes time with the game-over popup on timeout or, two seconds after the
 * last target goes, the level-clear popup. Other scripts reach it through RefController to remove
 * targets and refresh the pickups button; it also handles pause and the hand and leg attacks, each
 * opening a one-second collider window.
 */
using UnityEngine;

/*
 * This Script handles the all the UI in game and players collider on off
 * 
 */

public class InGame : MonoBehaviour {

	//Timer
	public UILabel timelbl;
	
	// Target
	public UILabel targetlbl;
	
	[HideInInspector]
	public int totalTarget;
	
	[HideInInspector]
	public float timer;

	[HideInInspector]
	public float maxTimer;

	private LevelsController levelController;

	public WeaponController wc;

	// Popup for game clear
	public GameObject levelClearPopUp;

	// Popup for game over
	public GameObject gameOverPopUp;

	public GameObject pickupsBtn;

	public GameObject pauseMenu;

	public BoxCollider[] btnsColl;

	public GameObject PlayerBike;
	public BoxCollider LegColl;
	public BoxCollider HandColl;

	bool adsShowOnce = true;
	void Awake()
	{
		// Registered in Awake so scripts that look it up through RefController in their own Start
		// or later find it set.
		Singleton<RefController>.Instance.ingameRef	= this;
	}

	// Use this for initialization
	void Start () 
	{
		adsShowOnce = true;
		levelController = GameObject.FindGameObjectWithTag("GameManager").GetComponent<LevelsController>();

		Initialize();

		PickUps_btn_ColliderOnOff();
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		UpdateTimer();
	}
	
	#region Initialize Game timer and target
	void Initialize()
	{
		// The level arrays are zero-based while SelectedLevel starts at 1, so level 3 reads index
		// 2.
		maxTimer = levelController.totalTimer[( Singleton<GameController>.Instance.SelectedLevel - 1)];
		timer = maxTimer;
		totalTarget = levelController.totalTarget[( Singleton<GameController>.Instance.SelectedLevel - 1)];
		targetlbl.GetComponent<UILabel>().text = totalTarget.ToString();
	}
	
	void UpdateTimer()
	{
		timer -= Time.deltaTime;
		
		// Scaled deltaTime stops while timeScale is 0, and the activeSelf check keeps the failure
		// from firing again on later frames; a caller setting timer to 0 ends the level on the
		// next frame.
		if(timer < 0 && !gameOverPopUp.activeSelf)
		{
			Time.timeScale = 0;
			Debug.Log("Level failed *********************************");

			gameOverPopUp.SetActive(true);
			AnalyticsShow("Failed");

		}
		
		timelbl.GetComponent<UILabel>().text = System.Convert.ToInt32(timer).ToString();
	}
	#endregion
	

	/// <summary>
	/// Update the target for the game and check which is last . then show the pop for game clear
	/// </summary>
	public void Update_Total_Target()
	{
		if(totalTarget != 0)
		{
			totalTarget--;
			targetlbl.GetComponent<UILabel>().text = totalTarget.ToString();
		}

		// The level-clear popup appears 2 s of scaled time later through PopUpShowDelay.
		if(totalTarget == 0 && timer != 0)
		{
			Debug.Log("Level Clear *********************************");

			Invoke("PopUpShowDelay",2f);

		}
	}

	public void PickUps_btn_ColliderOnOff()
	{
		// The pickups button takes touches only while the saved total is above 0.
		pickupsBtn.GetComponent<BoxCollider>().enabled = Singleton<RefController>.Instance.pickUpsController_ref.GetPickUps() > 0;
	}

	private void PopUpShowDelay()
	{
		Time.timeScale = 0;
		levelClearPopUp.SetActive(true);
		AnalyticsShow("Clear");
	}

	void AnalyticsShow(string val)
	{
	
		GoogleAnalyticsV3 googleAnalytics = FindObjectOfType (typeof(GoogleAnalyticsV3)) as GoogleAnalyticsV3;

		
		if (googleAnalytics != null) 
		{
			googleAnalytics.LogEvent (new EventHitBuilder ()
		   	.SetEventCategory ("LevelStatus")
		   	.SetEventAction (val)
		   	.SetEventLabel (string.Empty)
		  	.SetEventValue (Singleton<GameController>.Instance.SelectedLevel));
		}

		// adsShowOnce, reset in Start, makes the bike-controller shutdown run only for the first
		// result of the level.
		if(adsShowOnce)
		{

			if(FindObjectOfType(typeof(GoogleMobileAdsImplement)))
			{
			}

			adsShowOnce = false;
			PlayerBike.transform.parent.GetComponent<CarControllerV2>().enabled = false;
		}
	}

	public void PausedBtnClicked()
	{
		pauseMenu.SetActive(true);

		// Needs at least two entries; their colliders stop taking touches while the pause menu is
		// open, and ResumeBtn turns them back on.
		btnsColl[0].enabled = false;
		btnsColl[1].enabled = false;

		Time.timeScale = 0;
		if(FindObjectOfType(typeof(GoogleMobileAdsImplement)))
		{
			((GoogleMobileAdsImplement)FindObjectOfType(typeof(GoogleMobileAdsImplement))).SendMessage("ShowsStartAppInterstitials");
		}
	}

	public void ResumeBtn()
	{
		Time.timeScale = 1;
		btnsColl[0].enabled = true;
		btnsColl[1].enabled = true;
		pauseMenu.SetActive(false);
	}


	public void Fire_btn_Clicked()
	{
		// Attacks only while the animator's canDrive flag is set, which PlayerController sets
		// above speed 5.
		if(PlayerBike.GetComponent<Animator>().GetBool("canDrive"))	
		{
			HandColl.enabled = true;
			BikePlayerAnimPlay("canFightHand");
		}
	}

	public void Rocket_btn_Clicked()
	{
		if(PlayerBike.GetComponent<Animator>().GetBool("canDrive"))	
		{
			LegColl.enabled = true;
			BikePlayerAnimPlay("canFightLeg");
		}
	}

	private void BikePlayerAnimPlay(string val)
	{
		PlayerBike.GetComponent<Animator>().SetBool(val,true);
		Invoke("DisablePlayerCollider",1);
	}

	void DisablePlayerCollider()
	{
		HandColl.enabled = false;
		LegColl.enabled = false;
	}
}
