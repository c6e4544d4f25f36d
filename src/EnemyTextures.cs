using UnityEngine;

/*
 * Class for enemy textures
 * 
*/
public class EnemyTextures : MonoBehaviour {

	public Material[] BikeMaterial;
	public Material[] PlayerMaterial;

	// Use this for initialization
	void Start () 
	{
		BikeTextureAssign();
		EnemyPlayerTextureAssign();
	}

	/// <summary>
	/// Bikes the texture assign.
	/// </summary>
	void  BikeTextureAssign ()
	{
		// The integer Random.Range excludes the maximum, so every material can be picked. An empty
		// array fails here.
		gameObject.transform.FindChild("bike_crb").GetComponent<SkinnedMeshRenderer>().material = BikeMaterial[Random.Range(0,BikeMaterial.Length)];
	}

	void EnemyPlayerTextureAssign()
	{
		gameObject.transform.FindChild("biker-v3").GetComponent<SkinnedMeshRenderer>().material = PlayerMaterial[Random.Range(0,PlayerMaterial.Length)];
	}
}
