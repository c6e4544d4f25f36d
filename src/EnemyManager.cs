/*
 * Spawns a random enemy prefab at a random start lane, or 50 units back on z from the last dead
 * car. It then turns the car 180 degrees and activates it.
 */
using UnityEngine; 

public class EnemyManager : MonoBehaviour {

	public GameObject[] EnemyCars;
	public Transform lastCarDiePosition;
	
	public void InitializeEnemyCar() {
		print ("new car");
		GameObject newCar = Instantiate (EnemyCars [Random.Range (0, EnemyCars.Length)], Vector3.zero, Quaternion.identity) as GameObject;
		if (lastCarDiePosition == null)
		{
			//initial position  
			int rand = Random.Range (1, 10);
			if (rand == 1 || rand == 3 || rand == 5 || rand == 7) {				
				newCar.transform.localPosition = new Vector3 (13.0f, -14.17854f, -70f);
			} else if (rand == 2 || rand == 4 || rand == 6 || rand == 8) {
				newCar.transform.localPosition = new Vector3 (6.0f, -14.17854f, -70f);
			} else {
				newCar.transform.localPosition = new Vector3 (6.0f, -14.17854f, -70f);

			}
		}
		else
		{
			newCar.transform.position = new Vector3(lastCarDiePosition.position.x ,lastCarDiePosition.position.y ,lastCarDiePosition.position.z-50);
		}

		newCar.transform.localEulerAngles = new Vector3(0f,180f,0f);
		newCar.SetActive (true);
	}

}
