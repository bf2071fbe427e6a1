/*
 * Runs the same waypoint patrol as FollowPointAI, but in attack mode the enemy stays in place: it
 * faces RobotPlayer, plays its firing animation, shows Spark and damages the player through
 * GamStats. The normal and attack flags are static and shared by all StaticPoint instances.
 */
using UnityEngine;

public class StaticPoint : MonoBehaviour {

	
	private float next;
	public Transform Player;
	public Transform RobotPlayer;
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
	public GameObject Spark;
	public float Damage_hp;
	private GamStats stats;
	
	// Use this for initialization
	void Start () {
		
		myTransform = gameObject.transform;
		
		index = 0;
		currentPoint = Points[index];
		targetobj = currentPoint.transform;	
		
		normal = true;
		attack = false;
		Spark.SetActive(false);
		stats = GameObject.FindObjectOfType<GamStats>();
	}	
	int index;
	
	// Update is called once per frame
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
				// The route skips the last point: with three points it goes 0, then 1, then back
				// to 0 through Start.
				if(index > Points.Length-2)
				{
					Start();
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
					// There is no distance check, so once attack is set, Damage_hp is taken every
					// frame from any range.
					myTransform.LookAt(RobotPlayer);
					myTransform.GetComponent<Animation>().Play("Fire_standing"); 
					Decrese_Hp ();
					Spark.SetActive(true);
			
		}
	}
	public void Decrese_Hp()
	{

		stats.CalculatePlayerHealth(Damage_hp);
	}
	
	/// <summary>
	/// Reached from GamStats.ChkTarget through SendMessage.
	/// </summary>
	public void MoveTowardsPlayer()
	{

		attack = true;
		normal = false;

	}
}
