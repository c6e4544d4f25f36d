/*
 * Drives a traffic car along its local z at speed units per second. Hitting an Enemy-tagged car
 * nudges it toward the other lane. Hitting the Player starts a once-per-second check that adds 1
 * to speed until speed equals its starting value.
 */
using UnityEngine; 

public class TrafficCars : MonoBehaviour {
	public GameObject playeCar;

	public int speed = 30;

	int InitialSpeed;

	// Use this for initialization
	void Start () {

		InitialSpeed = speed;
	
	}
	
	// Update is called once per frame
	void Update () {
	
		transform.Translate (0, 0, Time.deltaTime * speed);
	}

	void PlayerDistanceCheck(){

		// If speed is nonzero and unchanged at the first check, the repeat cancels at once; going
		// from 10 back to 30 takes 20 checks.
		if (speed == 0 || speed != InitialSpeed) {
			speed = speed +1;
		} else {
			CancelInvoke("PlayerDistanceCheck");
		}
	}

	
	void OnCollisionEnter(Collision col){
		print ("**********" + gameObject.name);
		print ("@@@@@@@@@@" + col.gameObject.name);

		if (col.transform.gameObject.tag == "Enemy")
		{
			print ("***((())**" + gameObject.name);
			TrafficRePosition();
		}
		
		if (col.transform.gameObject.tag == "Player")
		{
			print ("***((())**" + gameObject.name);

			InvokeRepeating("PlayerDistanceCheck", 0.0f , 1.0f );
		}
	}
	void TrafficRePosition(){
		// Lanes are x 6 and 12, and Lerp covers deltaTime times speed of the gap: 0.02 × 30 gives
		// 60% in one step.
		if (transform.localPosition.x >= 12f) {
			
			transform.localPosition = Vector3.Lerp (transform.localPosition, new Vector3 (6f, 
			                                                                              transform.localPosition.y, transform.localPosition.z), Time.deltaTime * speed);
			
			
		} else {
			
			transform.localPosition =  Vector3.Lerp (transform.localPosition, new Vector3 (12f, 
			                                                                               transform.localPosition.y, transform.localPosition.z), Time.deltaTime * speed);
		}
		
	}
	




}
