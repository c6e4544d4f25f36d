using UnityEngine;

/// <summary>
/// Level select: the buttons above the unlocked stage show their lock and open nothing.
/// </summary>
public class LevelUIController : MonoBehaviour {

	public LevelClick[] levels;

	void Start () {
		int unlocked = Singleton<GameController>.Instance.GetUnlockedStage();
		foreach(LevelClick level in levels)
		{
			if(level.levelNo > unlocked)
				level.showLock();
			else
				level.hideLock();
		}
	}

	public void LevelClicked(int levelNo)
	{
		if(levelNo > Singleton<GameController>.Instance.GetUnlockedStage())
			return;
		Singleton<GameController>.Instance.SelectedLevel = levelNo;
		Application.LoadLevel("GamePlay");
	}
}
