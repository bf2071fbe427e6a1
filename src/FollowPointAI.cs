/*
 * Drives an enemy that patrols the Points waypoints and, once switched to attack mode, chases the
 * player and fires at close range. Each frame it first snaps the body onto the active terrain,
 * then acts on the static normal or attack flag, which every FollowPointAI shares, so a
 * MoveTowardsPlayer call or a Start on any one enemy changes the mode of all of them. Damage goes
 * through the GamStats found in the scene.
 */
using UnityEngine;
using System.Collections;

public class FollowPointAI : MonoBehaviour {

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
	public GameObject Spark_Player;
	public AudioClip Shoot_Sound;
	public GameObject shootSound;
	public AudioClip hit_Sound;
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
		Vector3 temp = transform.position;
				// SampleHeight is measured from the terrain's own origin, so adding the terrain's
				// world y gives the surface height in world space.
				temp.y = Terrain.activeTerrain.SampleHeight(transform.position)+Terrain.activeTerrain.transform.position.y;
				transform.position = temp;
		if(normal){
		
		
		float dist = Vector3.Distance(myTransform.position,targetobj.position);
			// Beyond range2 nothing happens; from range to range2 the enemy only turns; between
			// stop and range it turns and walks; within stop it moves on to the next point. With
			// both ranges at 100, the turn-only band is just the distance 100.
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
				// With four points the targets go 0, 1, 2; when index reaches 3 the test 3 > 2
				// calls Start, which resets index to 0, so Points[3] is never a target.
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
			moveSpeed = 8;
			float dist = Vector3.Distance(myTransform.position,Player.position);
			if(dist <= range2 && dist >= stop)
			{
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(Player.position-myTransform.position), rotationSpeed*Time.deltaTime);
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(Player.position-myTransform.position), rotationSpeed*Time.deltaTime);
				
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
				myTransform.GetComponent<Animation>().Play("Run"); 
			}else 
				if( dist <= 2 ){
					myTransform.LookAt(RobotPlayer);
					myTransform.GetComponent<Animation>().Play("Fire_standing"); 
				// Called every frame in this band, so Damage_hp is taken per frame, not per
				// second.
				Decrese_Hp ();
				Spark.SetActive(true);
					if(!shootSound.GetComponent<AudioSource>().isPlaying){
						shootSound.GetComponent<AudioSource>().PlayOneShot(Shoot_Sound);
					}
					// Started every frame, but isCalled lets only one run get through its waits:
					// after 4 seconds it shows Spark_Player and plays hit_Sound, then hides it 1
					// second later.
					StartCoroutine("sparkplayer");
			}
		}
	}
	public void MoveTowardsPlayer(){
		attack = true;
		normal = false;
	}
	public void Decrese_Hp(){
		
		stats.CalculatePlayerHealth(Damage_hp);
	}
	public bool isCalled = false;
	IEnumerator sparkplayer(){
		if(!isCalled){
			isCalled = true;
			Debug.Log("sparks");
			yield return new WaitForSeconds(4);
			Spark_Player.SetActive(true);
			GetComponent<AudioSource>().PlayOneShot(hit_Sound);
		yield return new WaitForSeconds(1);
			Spark_Player.SetActive(false);
			isCalled = false;
		}
	
	}
}
