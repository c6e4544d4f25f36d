/*
 * Only holds two inspector-set integer arrays, totalTarget and totalTimer, with no logic.
 */
using UnityEngine; 

public class LevelsController : MonoBehaviour {

	public int[] totalTarget;
	public int[] totalTimer;

}
