using UnityEngine; 

public class AudioOnOff : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		// Plays only when the saved sound flag reads as on.
		if(Constants.isSoundOn())
		{
			audio.Play();
		}
	}
}
