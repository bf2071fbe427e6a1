/*
 * Starts ads in Awake. On each Start it flips a PlayerPrefs flag, so a Unity ad is shown on every
 * other visit to the menu. Escape or the exit button opens a confirm dialog and hides the menu
 * objects. Yes quits the app, and No closes the dialog and shows the menu again.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

public class MainMenuScript : MonoBehaviour {

	public GameObject[] hideAll;
	
	public GameObject exitDia;
	
	bool isExitCalled;

	void Awake()
	{
		AdsTest.Instance.InitializAds();
	}
		
	void Start()
	{	
		isExitCalled = false;
		
		// A missing key reads as 0, so the first start shows the ad and stores 1. The next start
		// stores 0 and shows no ad.
		if(PlayerPrefs.GetInt("LevelFlagsss") == 0)
		{
			StartCoroutine(ShowUnityAdWhenReady());
			
			PlayerPrefs.SetInt("LevelFlagsss", 1);
		}
		
		else
		{
			PlayerPrefs.SetInt("LevelFlagsss", 0);
		}
		
		if(PlayerPrefs.GetInt("RateUs") == 1 )
		{
			PlayerPrefs.SetInt("RateUs", 0);
		}
	}
	
	IEnumerator ShowUnityAdWhenReady()
	{
		// Checks every half second until an ad is ready. The coroutine stops if this object is
		// destroyed first.
		while(!Advertisement.IsReady())
		{
			yield return new WaitForSeconds(0.5f);
		}
		
		Advertisement.Show();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			ButtonExit();
		}
	}
	
	public void ButtonPlay()
	{
		Application.LoadLevel(1);
	}
	
	public void ButtonMore()
	{
		AdsTest.Instance.MoreApps();
	}
	
	public void ButtonYes()
	{
		Application. Quit();
	}
	
	public void ButtonNo()
	{
		isExitCalled = false;
		
		exitDia.SetActive(false);
		
		foreach(GameObject go in hideAll)
		{	
			go.SetActive(true);
		}
	}
	
	public void ButtonExit()
	{
		// The flag stops repeated Escape presses from showing the dialog again or asking for
		// another interstitial. ButtonNo clears the flag.
		if(!isExitCalled)
		{
			AdsTest.Instance._ShowChartboostIntertitial();
			
			isExitCalled = true;
			
			exitDia.SetActive(true);
			
			foreach(GameObject go in hideAll)
			{	
				go.SetActive(false);
			}
		}
	}
}
