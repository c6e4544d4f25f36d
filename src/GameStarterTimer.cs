/*
 * Runs the pre-race stage: race controls stay hidden until a control scheme is picked, now or on
 * an earlier run, then a four-second countdown ends with "Go", shows the race UI, applies the
 * stored steering mode and has the enemy manager spawn the first enemy. The buttons or the saved
 * flag set timer_start, and the countdown clears it.
 */
using UnityEngine;

/*
 * 
 *      This class handles the initial timer stage before the player can ride the bike and know the racing mechanism
 *
 */

public class GameStarterTimer : MonoBehaviour {

	private bool timer_start;

	private float stageTime;

	private int remainingTime;

	private EnemyManager enemymanager;

	public GameObject playerCar;

	public GameObject firebtn;
	public GameObject rocketbtn;
	public GameObject levelTimerlbl;
	public GameObject levelTargetlbl;
	public GameObject traffic_panel;
	public GameObject bikeControlsPanel;

	void Awake()
	{
		
		stageTime = 4;
	}

	// Use this for initialization
	void Start () 
	{
		// Restores normal time, since the in-game pause and end popups set timeScale to 0 and this
		// countdown runs on scaled deltaTime.
		Time.timeScale = 1;
		DisableIngameUI();
		BikeControlsShow();
		enemymanager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<EnemyManager>();
	}

	private void BikeControlsShow()
	{
		// The flag is written on every run, so only the first run shows the control choice panel;
		// later runs skip it and start the countdown at once.
		if(PlayerPrefs.GetInt("isBikeControlShow",0 ) == 1)
		{
			bikeControlsPanel.SetActive(false);
			timer_start = true;
			playerCar.GetComponent<PlayerController>().enabled = true;
		}
		PlayerPrefs.SetInt("isBikeControlShow",1);
	}

	public void ButtonControlClicked()
	{
		PlayerPrefs.SetInt("BikeControls",1);
		timer_start = true;
		Destroy(bikeControlsPanel.gameObject);
		playerCar.GetComponent<PlayerController>().enabled = true;
	}

	public void TiltControlClicked()
	{
		PlayerPrefs.SetInt("BikeControls",2);
		timer_start = true;
		Destroy(bikeControlsPanel.gameObject);
		playerCar.GetComponent<PlayerController>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(timer_start)
		{
			stageTime -= Time.deltaTime;
			// Convert.ToInt32 rounds to nearest, so the label reads 4, 3, 2, 1 and the "Go" branch
			// runs once stageTime falls to about 0.5, e.g. 0.4 rounds to 0.
			remainingTime = System.Convert.ToInt32(stageTime);
			if(remainingTime > 0)
			{
				this.gameObject.GetComponent<UILabel>().text = remainingTime.ToString();
			}
			else if(remainingTime == 0)
			{
				EnableIngameUI();
				this.gameObject.GetComponent<UILabel>().text = "Go";
				timer_start = false;
				enemymanager.InitializeEnemyCar();
				// Clearing timer_start initializes the enemy only once; the label hides a second later so
				// "Go" is seen.
				Invoke("HideLabel", 1);
			}
		}
	}

	private void HideLabel()
	{
		this.gameObject.SetActive(false);
	}

	private void SetControlsValues()
	{
		// Value 1, the button choice, turns accelerometer steering off; 2 or a never-stored value
		// turns it on.
		if(PlayerPrefs.GetInt("BikeControls",0) == 1)
		{
			print("Control one use ");
			playerCar.GetComponent<CarControllerV2>().mobileController = true;
			playerCar.GetComponent<CarControllerV2>().useAccelerometerForSteer = false;
		}
		else 
		{
			print("Control one two ");
			playerCar.GetComponent<CarControllerV2>().mobileController = true;
			playerCar.GetComponent<CarControllerV2>().useAccelerometerForSteer = true;
		}
	}
	#region box UI

	private void EnableIngameUI()
	{
		traffic_panel.SetActive(true);
		
		playerCar.GetComponent<CarControllerV2>().enabled = true;
		SetControlsValues();
		firebtn.SetActive(true);
		rocketbtn.SetActive(true);
		levelTimerlbl.SetActive(true);
		levelTargetlbl.SetActive(true);
	}

	private void DisableIngameUI()
	{
		traffic_panel.SetActive(false);
		print("DisableIngameUI");
		playerCar.GetComponent<CarControllerV2>().enabled = false;
		firebtn.SetActive(false);
		rocketbtn.SetActive(false);
		levelTimerlbl.SetActive(false);
		levelTargetlbl.SetActive(false);
	}
	#endregion
}
