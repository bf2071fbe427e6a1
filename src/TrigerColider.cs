using UnityEngine;

public class TrigerColider : MonoBehaviour {

	public Transform RobotPlayer;
	
	public Transform targetobj;
	public bool ActiveEnemy;
	public GameObject ActiveEnemies;

	// Use this for initialization
	void Start () {
		ActiveEnemy = false;

	}
	
	// Update is called once per frame
	void Update () {
		 float dist = Vector3.Distance(RobotPlayer.position,targetobj.position);
		 // Turns on the enemy group once the player robot is within 10 units of targetobj, as long
		 // as ActiveEnemy is false.
		 if( dist <= 10 && !ActiveEnemy )
		 {
		 	ActiveEnemies.SetActive(true);
		 }
	     
	}
}
