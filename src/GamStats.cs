/*
 * Holds the state of one level: a countdown timer shown in three texts, the player's health
 * slider, the kill count, the menu panels in Menues and the responses to UI button names. Enemies
 * call CalculatePlayerHealth and ChkTarget, while triggers and coroutines call LoadMenu, whose
 * index also decides which ad is shown. Most transitions pause the game by setting Time.timeScale
 * to 0 and set it back to 1 before a scene load or a resume.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GamStats : MonoBehaviour
{
	
	public GameObject HeliRobot;
	public GameObject JumpHeliRobot;
	public GameObject smoke;
	public float HP=100;
	public int kill_count;
	public Text totalkill;
	public int targettoKill;
	public float timeleft ;
	public Text timer;
	public Text RemainingTimeComp;
	public Text RemainingTimeOver;
	public GameObject[] Obj_Panels;
	public GameObject[] Level_Asset;
	public GameObject[] Menues;
	public GameObject HudCanvas;
	public GameObject msgbox;
	public bool objpanel = true;
	public Slider PlayerHP;
	public bool gameover;
	public GameObject PlayerCamera;
	public GameObject Die_Camera;
	public GameObject[] HeliRobotSelection;
	public GameObject[] playerSelection;
	public Text playername;
	public Text lvlCompleteNameText;
	public Text lvelFailednameText;
	public GameObject audio_Obj;
	public AudioClip Die_SOund;
	public bool playerDie;
	
	void Start(){
		
		
		
		objpanel = true;
		playerDie = false;

		
		// The stored "Vehicle" value is read as 1-based: a stored 1 enables HeliRobotSelection[0].
		HeliRobotSelection[PlayerPrefs.GetInt("Vehicle")-1].SetActive(true);
	


	}
	
	void Update()
	{
	
		if( timeleft >= 0 )
		{
			timeleft -= Time.deltaTime;
		}
		else
		{
			timeleft = 0.0f;
		}
		// Example: timeleft 125.7 gives minute 2 and second 5, shown as "02:05" because each item
		// is formatted with two digits.
		float minute = Mathf.Floor(timeleft / 60);
		float second = Mathf.Floor(timeleft - minute * 60);
		if (minute <= 0 && second <= 0) {
			minute = 0;
			second = 0;
		}
		timer.text = string.Format("{00:00}:{01:00}", minute, second);
		
		RemainingTimeComp.text = string.Format("{00:00}:{01:00}", minute, second);
		RemainingTimeOver.text = string.Format("{00:00}:{01:00}", minute, second);
		// gameover makes this branch run once; after timeScale is 0, deltaTime is 0 and the timer
		// stays frozen.
		if( timeleft <= 0 && !gameover ){
			minute = 0;
			second = 0;
			LoadMenu(2);
			
			Time.timeScale = 0;
			gameover = true;
			
		}
		
		playername.text = PlayerPrefs.GetString("name");
		lvlCompleteNameText.text = PlayerPrefs.GetString("name");
		lvelFailednameText.text = PlayerPrefs.GetString("name");
	}
	public void LoadMenu(int index){
	
		Menues[index].SetActiveRecursively(true);
	
		// Menus 1, 2 and 3 bring an AdMob interstitial through AdsTest; menu 0, the pause menu,
		// waits for a Unity ad instead.
		if (index == 1 || index == 2 || index == 3) {
			
			
			AdsTest.Instance._ShowAdmobIntertitial();
		}
		
		if(index == 0){
			StartCoroutine(ShowUnityAdWhenReady());
		}
	}
	
	IEnumerator ShowUnityAdWhenReady() {
		// Checks every half second of real time (the pause menu stops scaled time) until a Unity ad is ready, then shows it.
		while (!Advertisement.IsReady())
			 
			yield return new WaitForSecondsRealtime(0.5f);
		
		Advertisement.Show();
	}
	
	public void UnLoadMenu(int index){
	
		Menues[index].SetActiveRecursively(false);
		
	}
	
	public void CalculatePlayerHealth(float hp){
		// GameObject.Find returns only active objects, so damage is ignored only while the pause
		// menu is showing.
		if(GameObject.Find("PauseMenu")){
			
			return;
			
		}
		PlayerHP.value -= hp;
		// Once the value is at 0, each further hit repeats the camera and HUD switch and starts
		// PLDie again.
		if (PlayerHP.value <= 0) {
			PlayerCamera.SetActive(false);
			Die_Camera.SetActive(true);
			HudCanvas.SetActive(false);
			if(audio_Obj){
				audio_Obj.SetActive(false);
			}
			if(gameObject){
			StartCoroutine("PLDie");
			}
			
			
		}
	}
	
	IEnumerator PLDie(){
		if(!playerDie){
			// Waits 3 seconds of scaled time, then shows the game-over menu and freezes time;
			// playerDie then blocks later runs.
			yield return new WaitForSeconds(3f);
		Debug.Log("Health Zero");
		LoadMenu(2);
		if(audio_Obj){
				audio_Obj.SetActive(false);
			}
			Time.timeScale = 0;
		
		playerDie = true;
		}
	}	
	
		public void ChkTarget(){
		
			// FindWithTag finds only active objects, so a kill is counted only while an
			// Enemy-tagged object still exists; the text reads, for example, "3/10".
			if(GameObject.FindWithTag("Enemy")){
				if(GetComponent<AudioSource>()){
					GetComponent<AudioSource>().PlayOneShot(Die_SOund);
				}
				kill_count++;
				totalkill.text = kill_count.ToString() + "/" + targettoKill.ToString();
				
				GameObject[] sceneObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
				
				foreach( GameObject go in sceneObjects)
				{
					if( go.tag == "Enemy" )
					{
						// Puts every active enemy into attack mode; for scripts whose mode flags
						// are static, this switches all their instances.
						go.SendMessage("MoveTowardsPlayer");
					}
				}
				
			}
		}
	public void ChangeBool(){
	
		objpanel = false;	
	}
	
	public void BtnAction(string name)
	{
		if(name == "ok")
		{
			HeliRobot.SetActive(false);
			JumpHeliRobot.SetActive(true);
			objpanel = false;
			playerSelection[PlayerPrefs.GetInt("Vehicle")-1].SetActive(true);
			StartCoroutine("waittojump");
		}
		else if(name == "okmsg")
		{
			Destroy(msgbox);
			
		}
		
		// Each block below tests which menu object is active, so a shared button name such as
		// "Replay" or "Main" acts for the menu on screen.
		if(GameObject.Find("MainMenu"))
		{
			if(name == "play")
			{
				LoadMenu(1);
				UnLoadMenu(0);
				Time.timeScale = 1;
					
			}
			else if(name == "More")
			{
				Application.OpenURL(" ");
			}
			else if(name == "Rate")
			{
				
				Application.OpenURL(" ");
				
			}
		}
		if(name == "Pause")
		{
			LoadMenu(0);
			audio_Obj.SetActive(false);
			HudCanvas.SetActive(false);
			Time.timeScale = 0;
		}
		if(GameObject.Find("PauseMenu"))
		{
			if(name == "Replay")
			{
				// timeScale carries over a scene load, so it is set back to 1 here or the reloaded
				// level would start frozen.
				Application.LoadLevel(Application.loadedLevel);
				Time.timeScale = 1;
			}
			else if(name == "Main" )
			{
				Application.LoadLevel(0);
				Time.timeScale = 1;
			}
			else if(name == "Resume" )
			{
				HudCanvas.SetActive(true);
				audio_Obj.SetActive(true);
				Time.timeScale = 1;
				UnLoadMenu(0);
			}
		}
		if(GameObject.Find("GameOver"))
		{
			if(name == "Replay")
			{
				Application.LoadLevel(Application.loadedLevel);
				Time.timeScale = 1;
			}
			else if(name == "Main" )
			{
				Application.LoadLevel(0);
				Time.timeScale = 1;
			}
		}
		if(GameObject.Find("LevelComplete"))
		{
			if(name == "Next")
			{
				Application.LoadLevel(Application.loadedLevel+1);
				Time.timeScale = 1;
			}
			else if(name == "Main" )
			{
				Application.LoadLevel(0);
				Time.timeScale = 1;
			}
			else if(name == "Replay" )
			{
				Application.LoadLevel(Application.loadedLevel);
				Time.timeScale = 1;
			}	
		}
	}
	
	/// <summary>
	/// Runs 0.8 seconds after "ok": hides the first objective panel, shows the first level asset
	/// and the HUD, and enables smoke 1.2 seconds later.
	/// </summary>
	IEnumerator waittojump(){
	
	
		yield return new WaitForSeconds(0.8f);
		Obj_Panels[0].SetActive(false);
		Level_Asset[0].SetActive(true);
		HudCanvas.SetActive(true);
		yield return new WaitForSeconds(1.2f);
		smoke.SetActive(true);
	}
	
}
