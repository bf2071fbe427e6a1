using UnityEngine;

public class destroyshell : MonoBehaviour {

	
	// Use this for initialization
	void Start () {

		// Removes each shell 2 s after it appears so spawned shells do not pile up.
		Destroy (gameObject, 2);
		
	}
	

}
