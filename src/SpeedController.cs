/*
 * When an enemy car leaves this trigger its speed becomes 50, and seven seconds later 10 unless
 * the car was destroyed meanwhile.
 */
using UnityEngine;
using System.Collections;

public class SpeedController : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	void OnTriggerExit(Collider coll )
	{
		if(coll.gameObject.tag.Equals("Enemy"))
		{
			coll.gameObject.GetComponent<EnemyController>().speed = 50;

			StartCoroutine(SpeedReduce(coll.gameObject));

		}

		
	}

	private IEnumerator SpeedReduce(GameObject obj)
	{
		yield return new WaitForSeconds(7);
		if(obj != null)
		{
			obj.gameObject.GetComponent<EnemyController>().speed = 10;
		}
	}
}
