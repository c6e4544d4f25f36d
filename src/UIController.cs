using UnityEngine;

/// <summary>
/// The rescue level's screens, driven by SceneController.
/// </summary>
public class UIController : MonoBehaviour {

	public GameObject loading;
	public GameObject controls;
	public UILabel timeLabel;
	public UILabel rescuedLabel;
	public UISlider rescuedBar;
	// tutorials[0] is tutorial 1.
	public GameObject[] tutorials;
	public GameObject levelComplete;
	public GameObject gameOver;

	private int shownTut;

	public void hideLoading()
	{
		loading.SetActive(false);
	}

	public void showControls()
	{
		controls.SetActive(true);
	}

	public void HideGameOverControls()
	{
		controls.SetActive(false);
	}

	public void setTime(string time)
	{
		timeLabel.text = time;
	}

	public void setRescuedVal(int val)
	{
		rescuedLabel.text = val.ToString();
		rescuedBar.value = val / 100f;
	}

	public void ShowTutorial(int n)
	{
		shownTut = n;
		tutorials[n - 1].SetActive(true);
	}

	/// <summary>
	/// The tutorial's close button: marks the shown tutorial as seen, so SceneController shows the
	/// next one on a later run, and resumes the game it paused.
	/// </summary>
	public void HideTut()
	{
		foreach(GameObject tut in tutorials)
		{
			tut.SetActive(false);
		}
		if(shownTut > 0)
		{
			PlayerPrefs.SetInt("tut" + shownTut, 1);
			shownTut = 0;
			Time.timeScale = 1;
		}
	}

	public void ShowLevelCompleteUI()
	{
		HideGameOverControls();
		levelComplete.SetActive(true);
	}

	public void ShowGameOverUI()
	{
		HideGameOverControls();
		gameOver.SetActive(true);
	}
}
