/*
 * Auto-fires while a button is held: OnPressedState starts the timer, and Update then calls
 * Fire_btn_Clicked on the sibling InGame once more than 0.25 seconds have passed, and again every
 * 0.25 seconds after that.
 */
using UnityEngine; 

public class Fire : MonoBehaviour {

	private bool canFire;

	private float fireTimer;


	private InGame gamePlayInstance;

	// Use this for initialization
	void Start () {

		gamePlayInstance = gameObject.GetComponent <InGame>();

		fireTimer = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {

		if(canFire){

			if(Time.time - fireTimer > 0.25f){

				gamePlayInstance.Fire_btn_Clicked ();

				fireTimer = Time.time;
			}

		}
	
	}

	public void OnPressedState(){

		canFire = true;
		
		fireTimer = Time.time;
	}

	public void OnReleaseState(){
		
		canFire = false;
		
	}
}
