using UnityEngine;

public class LightCollider : MonoBehaviour {

	GamStats Stat ;
	public bool entered;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// When the object named Player stays in the light, the failure menu opens and time freezes.
	/// </summary>
	void OnTriggerStay(Collider col){
		
	if(col.name == "Player"){
			if(!entered)
			{
			Stat = GameObject.FindObjectOfType<GamStats>();
	
					Stat.LoadMenu(2);
				
					Time.timeScale = 0;
			}	
		}
	
	}
	
}
