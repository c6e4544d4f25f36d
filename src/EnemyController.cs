using UnityEngine;

/*
 *  Enemy Controller To Handle Enemy Behaviour
 * 
 */

public class EnemyController : MonoBehaviour {

	public UISlider enemyHealthSlider;
	public GameObject explosion_prefab;
	public GameObject fire_prefab;
	private GameObject playerCar;
	private EnemyManager enemymanager;

	private InGame ingame;  // to decrease target count when car is dead

	private float enemyHealth=100;

	// enemy x position 
	private float enemyXPos; 

	public Animator enemyAnimator;

	private GameObject obj;
	private GameObject fireobj;

	// damages to enemy car by player
	public int rocketDamageVal = 50 ;
	public int bulletDamageVal = 5;

	// enemy speed
	public float speed = 100f;

	/// <summary>
	/// HitOnce lets one pass deal damage only once. SpeedIncrease re-arms it 3 seconds later.
	/// </summary>
	private bool HitOnce = true;

	// Use this for initialization
	void Start () 
	{
		enemyXPos = 0;

		enemymanager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<EnemyManager>();
		playerCar  = GameObject.FindGameObjectWithTag("Player");
		ingame = GameObject.Find("UI Root").GetComponent<InGame>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Moves along local z every frame, so speed is in units per second and a speed of 0 halts
		// the car.
		this.transform.Translate(0,0,Time.deltaTime * speed);

		CarMove();
		CheckTrafficDistance();
		CheckDistance();

	}

	/// <summary>
	/// Checks the distance between player and enemy and slows down the enemy car if the player is too far behind
	/// </summary>
	private void CheckDistance()
	{
		// Example: player z 350, enemy z 120, and 350 > 320, so the enemy slows to 15.
		if(playerCar.transform.localPosition.z > (gameObject.transform.localPosition.z + 200))
		{
			speed = 15f;
		}
	}

	/// <summary>
	/// Cars the move.
	/// </summary>
	void CarMove()
	{
	}

	/// <summary>
	/// Damage lands when the player's attack collider leaves this trigger, not when it enters.
	/// </summary>
	void OnTriggerExit(Collider coll )
	{
		if(coll.gameObject.tag.Equals("BikePlayer") && HitOnce)
		{
			print("Enemy Hits ");
			Update_EnemyHealth(rocketDamageVal);
			if(Constants.isSoundOn())
			{
				audio.Play();
			}
			HitOnce = false;
			Invoke("SpeedIncrease",3);
		}
	}

	private void SpeedIncrease()
	{
		// The integer Random.Range excludes its maximum, so this adds 5 to 9.
		speed = speed + Random.Range(5, 10);
		HitOnce = true;
	}

	private void CheckTrafficDistance()
	{
	}

	#region Enemy Car Health
	// Update the car's health and and show on health slider
	public void Update_EnemyHealth(int healthReduceRate)
	{
		enemyHealth-=healthReduceRate;
		// Health starts at 100 and the slider shows health/100. With rocketDamageVal 50, two hits
		// reach 0.
		enemyHealthSlider.value = enemyHealth/100;
		Check_EnemyHealth();
		enemyAnimator.SetTrigger("canHit");
	}

	// Check the car's health if health becomes 0 then the car is destroyed
	private void Check_EnemyHealth()
	{
		// Uses <= 0 so damage that overshoots still counts as a kill.
		if(enemyHealthSlider.value <= 0)
		{
			Explosion_Initialize();
			enemymanager.lastCarDiePosition = this.gameObject.transform;

			ingame.Update_Total_Target();
			print("Total Target Left " + ingame.totalTarget);
			// A new car is spawned only while targets remain. The last kill spawns none.
			if(ingame.totalTarget != 0)
			{
				print("InitializeEnemyCar ");
				enemymanager.InitializeEnemyCar();
				speed = 0f;
			}

			// turn off the script of enemy car
			this.gameObject.GetComponent<EnemyController>().enabled = false;
			// Clearing the tag keeps the "Enemy" lookups in PlayerController and SpeedController
			// from picking this dead car.
			this.gameObject.GetComponent<EnemyController>().tag = "Untagged";
			this.gameObject.GetComponent<BoxCollider>().isTrigger = false;
		}
	}
	#endregion

	void Explosion_Initialize()
	{
		this.speed = 0f;
		enemyAnimator.SetBool("canDie",true);
		// The dead car is removed 5 seconds after the death animation starts.
		Invoke("DestroyCar", 5 );
	}

	void Destroy_Explosion()
	{
		Destroy(obj);
		Fire_Initialize();
	}

	void Fire_Initialize()
	{
		fireobj = Instantiate(fire_prefab, this.gameObject.transform.position ,Quaternion.identity) as GameObject;
		this.gameObject.GetComponent<BoxCollider>().enabled = true;

		Invoke("DestroyCar",4 );
	}

	void DestroyCar()
	{
		Destroy(this.gameObject);
		Destroy(fireobj);
	}
}
