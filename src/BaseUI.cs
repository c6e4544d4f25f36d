/*
 * UI button handlers, each restoring Time.timeScale to 1, then reloading this scene, loading
 * MainMenu after an optional interstitial message, or hiding this panel.
 */
using UnityEngine; 

public class BaseUI : MonoBehaviour {

	public void Replay()
	{
		Time.timeScale = 1;

		Application.LoadLevel(Application.loadedLevel);
	}

	public void Home()
	{

		var g =GameObject.FindGameObjectWithTag("Admob");
		if(g != null)
		{
			g.SendMessage("ShowInterstitial");
		}

		Time.timeScale = 1;

		Application.LoadLevel("MainMenu");
	}

	public void Resume()
	{
		Time.timeScale = 1;

		gameObject.SetActive (false);
	}
}
