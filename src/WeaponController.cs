using UnityEngine;

/// <summary>
/// InGame's weapon slot (wc); nothing calls it yet.
/// </summary>
public class WeaponController : MonoBehaviour {
}
