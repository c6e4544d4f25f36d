/*
 * Registers itself in RefController on Awake, then every 10 seconds from start flips a coin to
 * show or hide all pickups together. It also keeps a running pickup total in PlayerPrefs.
 */
using UnityEngine; 

public class Pickups : MonoBehaviour {

	public GameObject[] total_Pickups;

	int pickUp_Generate_Status;

	void Awake() {
		Singleton<RefController>.Instance.pickUpsController_ref = this;
	}

	// Use this for initialization
	void Start () {

		InvokeRepeating ("CheckIsPickUpGenerate", 0.0f, 10.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void CheckIsPickUpGenerate(){

		// Integer range excludes 2, so the result is 0 or 1: 0 hides every pickup, 1 shows them.
		pickUp_Generate_Status = Random.Range (0, 2);

		print ("pickUp_Generate_Status " + pickUp_Generate_Status);

		if (pickUp_Generate_Status == 0) {

			PickupsEnableOrDisable(false);
		} else {
			PickupsEnableOrDisable(true);
		}
	}
	void PickupsEnableOrDisable(bool val){

		if (total_Pickups.Length != 0) {

			for (int i = 0; i < total_Pickups.Length; i++) {

				total_Pickups [i].gameObject.SetActive (val);

				print ("pickUp_on or off == " + total_Pickups [i]);
			}
		}

	}

	public void SetPickUps(int pickUpsInc){

		// Reads the stored total, which starts at 0, and writes it back with the increment added.
		PlayerPrefs.SetInt ("TotalNumberOfPickUps", GetPickUps () + pickUpsInc);
	}

	public int GetPickUps(){

		return PlayerPrefs.GetInt ("TotalNumberOfPickUps", 0);

	}
}
