/*
 * Crash sequence for the helicopter. AddForce starts a timed series: the rotor detaches at 3 s, is
 * hidden at 4 s, and a fallback game over fires at 10 s. Meanwhile Update keeps pushing the body.
 * Hitting the ground plays a blast and schedules an earlier game over.
 */
using UnityEngine;

public class RandomForce : MonoBehaviour {
	
	float startTime;
	
	bool addForce;

  bool gameOver = false;

	public GameObject rotor;
	public GameObject rotor2;
	public GameObject destroyerParticle;
  public GameObject fireParticle;

  public AudioClip blast;


    // Use this for initialization
    void Start ()
    {
        
    }
	
	void OnEnable(){
	}
	
	void AddForce(){
		
    addForce = true;
    startTime = Time.time;
		
		// Invoke delays count from this call, so they line up with startTime.
		Invoke("removeRotor", 3f);
		
		Invoke("deleteRotor", 4f);

    Invoke("GameOver", 10);
    Singleton<GameController>.Instance.sceneContoller.hideGameOverControls();
	}
	
	void removeRotor(){
		rotor.transform.parent = null;
		
    fireParticle.SetActive(true);
		destroyerParticle.SetActive(true);
	}
	
	void deleteRotor(){
		rotor.SetActive(false);
		rotor2.SetActive(false);
	}
	
	void Update(){
		if(!addForce) return;
		
		// Force is only applied during the first 15 s after AddForce.
		if(Time.time - startTime < 15){
      rigidbody.AddRelativeForce(5,-10,7);
		}
	}

  void OnCollisionEnter (Collision collision)
  {
    

    if (addForce && collision.gameObject.tag == "Ground")
    {
      if (Constants.isSoundOn())
        audio.PlayOneShot(blast, 0.4f);
      // Example: a ground hit at 3 s ends the game at 7.3 s, before the 10 s fallback. Clearing
      // addForce keeps later hits from scheduling it again.
      Invoke("GameOver", 4.3f);
      addForce = false;
    }
  }

  void GameOver()
  {
    // The gameOver flag and CancelInvoke make sure only the first of the two scheduled calls
    // reaches SceneController.
    if (gameOver)
      return;
    gameOver = true;
    CancelInvoke("GameOver");
    Singleton<GameController>.Instance.sceneContoller.GameOver();
  }
}
