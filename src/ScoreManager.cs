/*
 * Keeps the level score and the saved high score, copies both to five UI texts every frame, and
 * saves a new high score when the component is disabled.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScoreManager : MonoBehaviour {
public int score;
public int highScore;
	public Text scoretext;
	public Text scorepanelComp;
	public Text scorepanelOver;
	public Text highPointsComp;
	public Text highPointsOver;
	public int scorevalue=20;
	private string highScoreKey = "HighScore";

	// Use this for initialization
	void Start () {

		highScore = PlayerPrefs.GetInt(highScoreKey, 0);

	}
	
	// Update is called once per frame
	void Update () {
		scoretext.text =  score.ToString();
		highPointsComp.text = highScore.ToString();
		highPointsOver.text =  highScore.ToString();
		scorepanelComp.text =  score.ToString();
		scorepanelOver.text = score.ToString();
}
	void OnDisable() {
		if (score > highScore) {
		
			PlayerPrefs.SetInt (highScoreKey, score);
			PlayerPrefs.Save ();
		}
	}
	
	public void ScoreCounter()
	{
		
		Debug.Log ("increase score" + score);
		score +=scorevalue;
		Debug.Log ("increase score" + score);

		// Also adds to a running total kept across sessions; a missing key reads as 0, so three
		// calls from a fresh start store 60 with scorevalue 20.
		PlayerPrefs.SetInt("totalScore",PlayerPrefs.GetInt("totalScore")+scorevalue);

		Debug.Log ("my score  =" + highScore);
		scoretext.text = score.ToString();
	}
}
