/*
 * Spawns random enemy prefabs at random spawn points every spawnTime seconds while the gunshoot on
 * "Gunmanager" reports is_shooting.
 */
using UnityEngine;

public class ShellSpawner : MonoBehaviour {

  public  GameObject[] enemy;
    public float spawnTime;
    public Transform[] spawnPoints;

	private gunshoot ShootingGunnner;
	
	void Start () 
	{
		ShootingGunnner = GameObject.Find("Gunmanager").GetComponent<gunshoot>();
	}
	
	void Update()
	{
		// IsInvoking keeps a second repeat from being scheduled; once started, the repeat keeps
		// running and Spawn simply returns while not shooting.
		if ( ShootingGunnner.is_shooting && !IsInvoking("Spawn") )
		{
			InvokeRepeating("Spawn", spawnTime, spawnTime);
		}
	}

	void Spawn () 
	{
		if ( !ShootingGunnner.is_shooting ) return;
		
			// Find a random index between zero and one less than the number of spawn points.
			int spawnPointIndex = Random.Range (0, spawnPoints.Length);
			
			int enemyIndex = Random.Range (0, enemy.Length);

			Instantiate(enemy[enemyIndex].transform, spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
	}
}
