using UnityEngine;

public class enemyManager : MonoBehaviour {

  public  GameObject[] enemy;
    public float spawnTime = 4f;
    public Transform[] spawnPoints;
	
	
	public int Counter;
	public int numberofEnimies;
	void Start () 
	{
		
		// The first spawn comes after spawnTime (4 s by default). The invoke keeps firing after
		// the cap, but it does nothing then.
		InvokeRepeating("Spawn", spawnTime, spawnTime);

	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void Spawn () 
	{
		// Spawns until numberofEnimies have come. With 5, Counter runs 0 to 4, so five enemies appear.
		if(Counter < numberofEnimies){
		
			// Find a random index between zero and one less than the number of spawn points.
			int spawnPointIndex = Random.Range (0, spawnPoints.Length);
			
			int enemyIndex = Random.Range (0, enemy.Length);

			Instantiate(enemy[enemyIndex].transform, spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
			
			Counter++;
		}
	}
}
