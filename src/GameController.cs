using UnityEngine;

/// <summary>
/// Keeps the chosen level and the unlocked stage across scene loads.
/// </summary>
public class GameController : Singleton<GameController> {

	// Set by SceneController in Awake.
	public SceneController sceneContoller;

	// 1-based: InGame and SceneController index their level arrays with SelectedLevel - 1.
	public int SelectedLevel = 1;

	// Stage 1 is open from the start.
	public int GetUnlockedStage()
	{
		return PlayerPrefs.GetInt("UnlockedStage", 1);
	}

	public void UnlockNextStage()
	{
		if(SelectedLevel + 1 > GetUnlockedStage())
		{
			PlayerPrefs.SetInt("UnlockedStage", SelectedLevel + 1);
		}
	}
}
