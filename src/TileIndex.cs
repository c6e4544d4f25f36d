using UnityEngine; 

/// <summary>
/// Holds a per-tile index value set in the Inspector.
/// </summary>
public class TileIndex : MonoBehaviour {

	public int thisTileIndex;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
