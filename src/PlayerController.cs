using UnityEngine;
using System.Collections;

/*
 * This Class Handles the player car to switch Path
 * 
 */

public class PlayerController : MonoBehaviour 
{
	// Tiles for segways chage
	public GameObject startingpoint;
	
	public GameObject hurryUplbl;
	
	public GameObject negitiveSignImg;
	
	private GameObject enemyPosition;
	// Player and enemy links

	public InGame ingame;
	
	// start animation before the 4seconds count to avoid implicit run of player bike 
	public Animator guyAnimation;

	private bool started;

	private Vector3 dist;
	
	void Start()
	{
		// The distance check runs every 5 seconds and the sign raycast every 2 seconds.
		InvokeRepeating("DirectionCheck",5,5);
		InvokeRepeating("ShowNagitiveImg",2,2);
		Invoke("BikePlay",1f);
	}

	private void BikePlay()
	{
		guyAnimation.SetBool("canPlay",true);
	}

	// Adjust the animation according to the speed of the bike
	void Update()
	{
		// The started flag makes each branch run once per change. Dropping below 5 sets stop and
		// arms started. Going back above 5 then sets drive once.
		if(this.rigidbody.velocity.magnitude > 5 && started)
		{
			guyAnimation.SetBool("canStop", false);
			guyAnimation.SetBool("canDriveStart", true);
			
			// check if walking to running player is official started
			if(this.rigidbody.velocity.magnitude > 5)
			{
				guyAnimation.SetBool("canDrive", true);
				started = false;
			}
			
		}
		else if (this.rigidbody.velocity.magnitude < 5 && !started)
		{
			guyAnimation.SetBool("canDrive", false);
			guyAnimation.SetBool("canStop", true);
			started = true;
		}
		
	}

	// Segment change according to the path when turns are there in the tiles
	void OnTriggerEnter (Collider col)
	{

		// Pickups count only when this object is tagged "Player".
		if(col.gameObject.tag == "PickUps" && gameObject.tag == "Player")
		{
			print("pickup cube hide");
			col.gameObject.transform.parent.gameObject.SetActive(false);
			Singleton<RefController>.Instance.pickUpsController_ref.SetPickUps(1);
			Singleton<RefController>.Instance.ingameRef.PickUps_btn_ColliderOnOff();
		}
		
		if(col.gameObject.tag == "Tiles")
		{
			print("TilesCollision");
			int tileIndex =  col.gameObject.GetComponent<TileIndex>().thisTileIndex;

			if(GameObject.FindGameObjectWithTag("PathGenerator") != null)
			{
				GameObject.FindGameObjectWithTag("PathGenerator").GetComponent<PathGenerator>().currentTileIndex = tileIndex;
				GameObject.FindGameObjectWithTag("PathGenerator").GetComponent<PathGenerator>().SetPathAccordingly();
				// The tile collider is off for 1 second so the same tile does not retrigger the
				// path update while the bike is still inside it.
				col.GetComponent<BoxCollider>().enabled = false;
				StartCoroutine(ColliderOnOffDelay(col.gameObject));
			}
		}
	}
	
	void OnTriggerExit(Collider other) 
	{
	}

	private IEnumerator ColliderOnOffDelay(GameObject obj)
	{
		yield return new WaitForSeconds(1);
		obj.GetComponent<BoxCollider>().enabled = true;
	}
	// get enemy position on first timer to get from enemy
	private void SaveEnemyPosition()
	{
		enemyPosition = GameObject.FindGameObjectWithTag("Enemy");
	}
	
	// check whether Enemy is behind player if yes the show the HurryUp label
	private void DirectionCheck()
	{
		// The enemy is looked up lazily. Once the cached car is destroyed the reference reads null
		// and the next "Enemy" is found; with none left the check is skipped.
		if(enemyPosition == null)
		{
			SaveEnemyPosition();
		}
		if(enemyPosition == null)
		{
			return;
		}

		dist = gameObject.transform.position - enemyPosition.transform.position;
		// A positive dist.z means the player is ahead in world z. Example: player 900, enemy 450
		// gives 450, which shows the label and zeroes the timer.
		if( dist.z > 200)
		{
			HurryUpMsg(true);
		}
		else
		{
			HurryUpMsg(false);
		}

		if(dist.z > 400 )
		{
			print("game over");
			// A timer of 0 goes negative on InGame's next Update, which triggers the level-failed
			// popup.
			ingame.timer = 0;
		}
	}
	
	// if a traffic light comes then perform automation of negetiveSignImg so that he can brake his bike
	void ShowNagitiveImg()
	{
		RaycastHit hit;
		// The sign only updates when something is hit. If the ray hits nothing, the image keeps
		// its last state.
		if(Physics.Raycast(transform.position, transform.forward * 1000000, out hit ) )
		{
			print("hit "+hit);
			if(hit.collider.tag == "start")
			{
				print("aaaho");
				negitiveSignImg.SetActive(true);
			}
			else
			{
				negitiveSignImg.SetActive(false);
			}
			
		}
	}
	
	private void HurryUpMsg(bool val)
	{
		hurryUplbl.SetActive(val);
	}
}
