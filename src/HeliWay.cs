/*
 * Flies a helicopter robot along Points and, after MoveTowardsPlayer, straight at Player. It uses
 * the same distance bands as the other patrol scripts: it only turns between range and range2,
 * turns and moves between stop and range, and advances when within stop. Its normal and attack
 * flags are static, so every HeliWay changes mode together.
 */
using UnityEngine;

public class HeliWay : MonoBehaviour {

	private float next;
	public Transform Player;
	private Transform targetobj;
	public float stop;
	
	public float moveSpeed = 3f;
	public int rotationSpeed = 120;
	public float range = 100f;
	public float range2 = 100f;
	public Transform myTransform;
	public GameObject[] Points;
	public GameObject currentPoint;
	public GameObject PlayerDirection;
	public static bool normal;
	public static bool attack = false;
	// Use this for initialization
	void Start () {
		
		myTransform = gameObject.transform;
		
		index = 0;
		currentPoint = Points[index];
		targetobj = currentPoint.transform;	
		
		normal = true;
		attack = false;
	}	
	int index;

	void Update () {
		if(normal){
		
		
		float dist = Vector3.Distance(myTransform.position,targetobj.position);
			if(dist <= range2 && dist >= range)
			{
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position-myTransform.position), rotationSpeed*Time.deltaTime);
			}
			else if(dist <= range && dist > stop)
			{
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position-myTransform.position), rotationSpeed*Time.deltaTime);
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
				
			}
			else if(dist <= stop)
			{
				index++;
				// The route does not loop: with four points the targets are 0, 1 and 2; after
				// that, index keeps rising each frame within stop while currentPoint stays
				// Points[2], so the helicopter holds there.
				if(index > Points.Length-2)
				{
				}
				else
				{
					currentPoint = Points[index];		
				}
				targetobj = currentPoint.transform;
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position-myTransform.position), rotationSpeed*Time.deltaTime);
			}
		}
		else if( attack )
		{
			float dist = Vector3.Distance(myTransform.position,Player.position);
			// There is no close-range branch, so below stop it halts short of the player.
			if(dist <= range2 && dist >= stop)
			{
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(Player.position-myTransform.position), rotationSpeed*Time.deltaTime);
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(Player.position-myTransform.position), rotationSpeed*Time.deltaTime);
				
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
				myTransform.GetComponent<Animation>().Play("run"); 
			}
		}
	}
	public void MoveTowardsPlayer(){
		attack = true;
		normal = false;
		// Retargets to PlayerDirection and makes one turn toward Player; the attack branch itself
		// steers by Player.position.
		currentPoint = PlayerDirection;		
		targetobj = currentPoint.transform;
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(Player.position-myTransform.position), rotationSpeed*Time.deltaTime);
	}
}
