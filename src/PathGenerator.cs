/*
 * Recycles road tiles: each SetPathAccordingly call shifts one tile forward by the full length of
 * the row, then advances a 1-based index that wraps after the last tile.
 */
using UnityEngine; 

public class PathGenerator : MonoBehaviour {

	public GameObject[] tiles;
	public float sizeOfEachTile;

	[HideInInspector]
	public int currentTileIndex;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetPathAccordingly(){
		if (currentTileIndex == (tiles.Length + 1)) {
			currentTileIndex = 1;
				}
		// For example, 4 tiles of size 50 move this tile 200 along z.
		tiles [currentTileIndex - 1].transform.position =new Vector3(tiles [currentTileIndex - 1].transform.position.x,tiles [currentTileIndex - 1].transform.position.y,tiles [currentTileIndex - 1].transform.position.z + sizeOfEachTile * tiles.Length);

		currentTileIndex++;

	}
}
