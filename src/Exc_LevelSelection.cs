/*
 * Reads the saved unlock count from PlayerPrefs, caps it at totalLevels, and makes the level
 * buttons up to that index clickable. The next and previous handlers step selectedlevels, hide
 * every level button and then show only the selected one, so one level is on screen at a time.
 * Update shows or hides the arrow buttons for the range 0 to 9. OpenLevel loads the chosen scene
 * by build index and puts a loading overlay under the canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class Exc_LevelSelection : MonoBehaviour {
	public int totalLevels;
	
	int unlockedLevels;
	
	public GameObject loading;
	
	public Sprite newImage;
	
	public Button[] levels;
	
	public GameObject loadingPrefab;
	
	public GameObject canvasObj;
	
	public int selectedlevels;
	
	public GameObject rightbtn;
	
	public GameObject leftbtn;
	
	// Use this for initialization
	void Start () {
		AdsTest.Instance._ShowAdmobIntertitial();
		
		Time.timeScale = 1.0f;
		
		// A saved count above totalLevels is replaced by totalLevels, so saved 12 with totalLevels
		// 10 gives 10. A missing key reads as 0, which leaves only the first button enabled.
		if(PlayerPrefs.GetInt("unlockedLevels") <= totalLevels)
		{
			unlockedLevels = PlayerPrefs.GetInt("unlockedLevels");
		}
		
		else
			unlockedLevels = totalLevels;
		
		Debug.Log(unlockedLevels);
		
		for (int i=0; i <levels.Length; i++ )
		{
			// The test is <=, so unlockedLevels + 1 buttons are enabled: a count of 3 enables
			// indices 0 to 3. Buttons past that keep whatever interactable state the scene gave
			// them.
			if(i <= unlockedLevels)	
			levels[i].GetComponent<Button>().interactable = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	

		// The limits are fixed at 0 and 9 and do not follow levels.Length. Hiding the arrow at
		// each end is what keeps nextLevel and previousLevel from moving selectedlevels out of 0
		// to 9.
		if(selectedlevels >= 9)
		{
			rightbtn.SetActive(false);
		}
		
		if(selectedlevels <= 0)
		{
			leftbtn.SetActive(false);
		}
		
		if(selectedlevels >0 && selectedlevels <9)
		{
			leftbtn.SetActive(true);
			rightbtn.SetActive(true);
		}
	}
	
	public void OpenLevel(int levelIndex)
	{
		loading.SetActive(true);
		
		Application.LoadLevel(levelIndex);
		
		GameObject go= Instantiate(loadingPrefab) as GameObject;
		
		go.GetComponent<Laoding>().loadLevelName(levelIndex);
		
		go.name = "Loading";
		
		go.transform.SetParent(canvasObj.transform, false);
	}
	
	public void ButtonBack()
	{
		loading.SetActive(true);
		
		Application.LoadLevel("Vehicle Selection");
	}
	
	
	public void nextLevel()
	{		
		selectedlevels++;
		
		// Hiding all the buttons before showing one leaves exactly one level button visible.
		setGameObjectFalse(levels);												 
		
		setGameObjectAtive(levels, selectedlevels);
	}
	
	public void previousLevel()
	{
		selectedlevels--;
		
		setGameObjectFalse(levels);												 

		setGameObjectAtive(levels, selectedlevels);
	}
	
	/// <summary>
	/// Shows levels[n]. An n outside the array throws IndexOutOfRangeException.
	/// </summary>
	public void setGameObjectAtive(Button[] list, int n)
	{
		levels[n].gameObject.SetActive(true);
	}
	
	public void setGameObjectFalse(Button[] mlist)
	{
		for(int i = 0; i < mlist.Length; i++)
		{
			mlist[i].gameObject.SetActive(false);
		}
	}
}
