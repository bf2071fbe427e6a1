/*
 * When the player enters this trigger, it swaps in a dummy player and camera. Four seconds later
 * it shows the level-complete menu, records progress and freezes time.
 */
using UnityEngine;
using System.Collections;

public class ObjectivePick : MonoBehaviour {
	
	public GamStats Stat ;
	public GameObject camera_dummy;
	public GameObject Dumm_Player;
	public GameObject Player;
	public GameObject playercam;
	public GameObject objectivepicked;
	public GameObject audio_Obj;
	public GameObject HudCanvas;
	// Use this for initialization
	void Start () {
		
		Debug.Log("stat  =" + Stat);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void  OnTriggerStay (Collider col){
		Debug.Log("this is me player");
	if(col.name == "Player"){
		camera_dummy.SetActive(true);
		Dumm_Player.SetActive(true);
		Player.SetActive(false);
		playercam.SetActive(false);
	StartCoroutine("wait");
		}
	}
	
	IEnumerator wait(){
	yield return new WaitForSeconds(4f);
		Stat = GameObject.FindObjectOfType<GamStats>();
		
		Stat.LoadMenu(1);
		objectivepicked.SetActive(false);
		HudCanvas.SetActive(false);
		if(audio_Obj)
		{
			audio_Obj.SetActive(false);
		}
		// Progress is the scene index minus 3 and is only ever raised: finishing scene 5 stores at
		// least 2.
		if(PlayerPrefs.GetInt("unlockedLevels") < (Application.loadedLevel-3) )
		{
			PlayerPrefs.SetInt("unlockedLevels", (Application.loadedLevel-3));
		}
		
		Time.timeScale = 0;
	}
}
