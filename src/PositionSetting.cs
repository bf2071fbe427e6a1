using UnityEngine;

public class PositionSetting : MonoBehaviour {

	public GameObject myplayer;
	public GameObject Playerpos;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		 
		 // Copies Playerpos's local pose into myplayer's world pose. The two match only when
		 // Playerpos has no parent, or its parent is at the origin with no rotation or scale.
		 myplayer.transform.position = Playerpos.transform.localPosition;
		 myplayer.transform.rotation = Playerpos.transform.localRotation;
	}
}
