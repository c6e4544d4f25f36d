/*
 * Level-select button that passes its levelNo to the scene's LevelUIController when clicked, and
 * can show or hide its lock sprite.
 */
using UnityEngine;

public class LevelClick : MonoBehaviour
{

    public int levelNo = 1;
    public UISprite lockImage;

    private LevelUIController levelUIController;

    // Use this for initialization
    void Awake()
    {
        // Looked up once in Awake; if the scene has no LevelUIController, the field stays null and
        // ItemClick has nothing to call.
        levelUIController = FindObjectOfType<LevelUIController>();
    }

    // Use this for initialization
    void Start()
    {
    }

    public void hideLock()
    {
        lockImage.enabled = false;
    }

    public void showLock()
    {
        lockImage.enabled = true;
    }
	
    public void ItemClick()
    {
        levelUIController.LevelClicked(levelNo);
    }
}
