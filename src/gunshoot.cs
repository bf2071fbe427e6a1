using UnityEngine;

/// <summary>
/// The gun on the "Gunmanager" object: is_shooting is true while the fire button (mouse button 0,
/// a touch) is held.
/// </summary>
public class gunshoot : MonoBehaviour {

	public bool is_shooting;

	void Update () {
		is_shooting = Input.GetMouseButton(0);
	}
}
