/*
 * Singleton holding shared references; Pickups fills pickUpsController_ref during its Awake.
 */
using UnityEngine; 

public class RefController : Singleton<RefController> {
	
	public InGame ingameRef;
	public Pickups pickUpsController_ref;

}
